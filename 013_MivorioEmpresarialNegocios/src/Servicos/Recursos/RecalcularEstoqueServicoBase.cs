/*
 * Base for stock recalculation services. A subclass supplies the item rows through
 * ObterDadosRecalcularEstoque, and the helpers here turn each row into a stored procedure call on
 * the shared context. Calls run one at a time in list order, with no batching, so each row
 * produces its own procedure execution.
 */
using AutoMapper;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Servicos.Recursos
{
    public abstract class RecalcularEstoqueServicoBase : AbstractServico
    {
        protected RecalcularEstoqueServicoBase(BancoContexto contexto, IMapper mapper) : base(contexto, mapper)
        {
        }

        protected void ExecutarProcedureCalcularEstoque(List<RecalcularEstoqueDadosDto> dadosRecalcularEstoque)
        {
            // Each row maps to seven parameters. The origin enum is sent as its integer value, and
            // the date is sent as a yyMMdd string, with a two-digit year followed by two-digit
            // month and day, not as a date value.
            dadosRecalcularEstoque.ConvertAll<List<DataParameter>>(x =>
            {
                List<DataParameter> parametros = new List<DataParameter>
                                    {
                                        new DataParameter("@CD_EMPRESA", x.CodigoEmpresa),
                                        new DataParameter("@CD_ORIGEM", (int)x.Origem),
                                        new DataParameter("@CD_LANCAMENTO", x.CodigoLancamento),
                                        new DataParameter("@CD_ID", x.IdItem),
                                        new DataParameter("@DT_KARDEX", x.DataLancamento.ToString("yyMMdd")),
                                        new DataParameter("@CD_FILIAL", x.CodigoFilial),
                                        new DataParameter("@CD_MATERIAL", x.CodigoMaterial),
                                    };
                return parametros;
            })
                                  .ForEach(parametros => ExecutarProcedure("PROCEDURE_CALCULA_ESTOQUE", parametros.ToArray()));
        }

        protected abstract List<RecalcularEstoqueDadosDto> ObterDadosRecalcularEstoque(int codigoLancamento);

        protected void ExecutarProcedureCalcularEstoqueLote(List<RecalcularEstoqueDadosDto> dadosRecalcularEstoque)
        {
            // Only rows with a positive NumeroLote are sent, so an empty or lot-free list makes no
            // call. ToList is needed because ConvertAll is a List method rather than a LINQ one.
            dadosRecalcularEstoque.Where(x => x.NumeroLote > 0)
                                  .ToList()
                                  .ConvertAll<List<DataParameter>>(x =>
                                  {
                                      List<DataParameter> parametros = new List<DataParameter>
                                    {
                                        new DataParameter("CD_LOTE", x.NumeroLote),
                                        new DataParameter("@CD_MATERIAL", x.CodigoMaterial),
                                    };
                                      return parametros;
                                  })
                                  .ForEach(parametros => ExecutarProcedure("SP_CALCULA_ESTOQUE_LOTES", parametros.ToArray()));
        }

        /// <summary>
        /// Returns the result of LinqToDB's ExecuteProcedure, which both helpers above discard.
        /// </summary>
        protected int ExecutarProcedure(string nomeProcedure, DataParameter[] parametros)
        {
            return Contexto.ExecuteProcedure(nomeProcedure, parametros);
        }
    }
}
