/*
 * Writes the FCP rate and value for one item of an outras notas record and then brings the record
 * back in line, all from the constructor. It updates the item and runs SP_TOTAL_NOTAS_EMITIDAS.
 * Unless cabecalho is true, it also runs SP_CALCULA_VOLUMES_NOTAS_EMITIDAS. Finally it sets the
 * record's ValorFcpSubstituicao to the sum of its items' ValorFcpSubstituicao. The item update
 * comes first so both the procedures and the closing sum see the new values.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Fcp
{
    /// <summary>
    /// Has no public methods; constructing an instance performs the whole update through the given
    /// context.
    /// </summary>
    public class DadosFcpOutrasNotasItemRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public DadosFcpOutrasNotasItemRepositorio(BancoContextoBase bancoContexto, int codigoLancamento, int codigoItem, int codigoEmpresa, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt, bool cabecalho = false)
        {
            _contexto = bancoContexto;
            // If no item matches both the note code and the item code, Update changes zero rows,
            // its count is discarded and the remaining steps still run.
            AlterarFcpStOutrasNotasItem(codigoLancamento, codigoItem, aliquotaFcp, valorFcp, aliquotaFcpSt, valorFcpSt);

            ExecutarProcedure("SP_TOTAL_NOTAS_EMITIDAS", new DataParameter("@CD_NOTA", codigoLancamento));
            // cabecalho set to true skips only the volume procedure; the totals procedure and the
            // FCP total always run.
            if (!cabecalho)
            {
                ExecutarProcedure("SP_CALCULA_VOLUMES_NOTAS_EMITIDAS", new DataParameter("@CD_NOTA", codigoLancamento), new DataParameter("@CD_EMPRESA", codigoEmpresa));
            }

            // Runs last, so the record's ValorFcpSubstituicao ends as the item sum whatever the
            // procedures wrote to it.
            AlterarTotaisFcpOutrasNotas(codigoLancamento);
        }

        private void AlterarFcpStOutrasNotasItem(int codigoLancamento, int codigoItem, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt)
        {
            _contexto.OutrasNotasItens.Where(w => w.CodigoNota == codigoLancamento && w.CodigoItem == codigoItem)
                                      .Set(s => s.AliquotaFcp, aliquotaFcp)
                                      .Set(s => s.ValorFcp, valorFcp)
                                      .Set(s => s.AliquotaFcpSt, aliquotaFcpSt)
                                      .Set(s => s.ValorFcpSubstituicao, valorFcpSt)
                                      .Update();
        }

        private void ExecutarProcedure(string procedure, params DataParameter[] parametros)
        {
            _contexto.ExecuteProcedure(procedure, parametros);
        }

        private void AlterarTotaisFcpOutrasNotas(int codigoLancamento)
        {
            // The total is an ordinary method argument, so its SELECT runs before this UPDATE is
            // built and its result is sent as a fixed value.
            _contexto.OutrasNotas.Where(w => w.Codigo == codigoLancamento)
                                 .Set(w => w.ValorFcpSubstituicao, BuscarTotalFcpStOutrasNotasItens(codigoLancamento))
                                 .Update();
        }

        private decimal BuscarTotalFcpStOutrasNotasItens(int codigoLancamento)
        {
            return _contexto.OutrasNotasItens.Where(w => w.CodigoNota == codigoLancamento)
                                             .Select(w => w.ValorFcpSubstituicao).Sum();
        }
    }
}
