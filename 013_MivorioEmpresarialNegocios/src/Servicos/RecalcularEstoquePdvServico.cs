/*
 * Recalculates stock for one point-of-sale entry. It gathers one row per item of that entry, runs
 * the general stock procedure for every row, and runs the lot procedure for rows that carry a lot
 * number. Recalcular fixes the order: data collection first, then per-item recalculation, then
 * per-lot recalculation, all through the base class helpers.
 */
using AutoMapper;
using LinqToDB;
using nMivorio.Tools;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.Enumeradores;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos.Recursos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class RecalcularEstoquePdvServico : RecalcularEstoqueServicoBase, IRecalcularEstoquePdvServico, IAutoInjecao
    {
        public RecalcularEstoquePdvServico(BancoContexto contexto, IMapper mapper) : base(contexto, mapper)
        {
        }

        public ServicoResposta Recalcular(int codigoLancamento)
        {
            List<RecalcularEstoqueDadosDto> dadosRecalcularEstoque = ObterDadosRecalcularEstoque(codigoLancamento);
            ExecutarProcedureCalcularEstoque(dadosRecalcularEstoque);
            // Runs after the general procedure. Only rows whose NumeroLote came out above zero
            // reach it, and a null NumeroLoteNfe was mapped to 0, so entries without a lot skip
            // this step.
            ExecutarProcedureCalcularEstoqueLote(dadosRecalcularEstoque);

            return Response();
        }

        protected override List<RecalcularEstoqueDadosDto> ObterDadosRecalcularEstoque(int codigoLancamento)
        {
            // The inner join on CodigoPdv yields one DTO per item of the matching entry. A code
            // that matches no entry, or an entry with no items, gives an empty list, and
            // Recalcular then runs no procedure at all.
            return Contexto.LancamentoPdv.Join(Contexto.LancamentoPdvItens, pdv => pdv.CodigoPdv, pdvItem => pdvItem.CodigoPdv, (pdv, pdvItem) => new { pdv, pdvItem })
                                        .Where(h => h.pdv.CodigoPdv == codigoLancamento)
                                        .Select(h => new RecalcularEstoqueDadosDto
                                        {
                                            CodigoEmpresa = h.pdv.CodigoEmpresa,
                                            CodigoFilial = h.pdv.CodigoFilial,
                                            Origem = OrigemRecalculo.PdvSaida,
                                            NumeroLote = (h.pdv.NumeroLoteNfe != null) ? h.pdv.NumeroLoteNfe.ToInt() : 0,
                                            CodigoLancamento = h.pdv.CodigoPdv,
                                            IdItem = h.pdvItem.Codigo,
                                            CodigoMaterial = h.pdvItem.CodigoMaterial,
                                            DataLancamento = h.pdv.DataLancamento
                                        })
                                        .ToList();
        }
    }
}
