/*
 * Reads cost-split data for one company and suggests how much of a total remains to be split. Two
 * lookups load a CustoCentroCusto whose first budget or revenue period contains the requested date
 * range, eager-loading its child rows. ObterValoresSugeridos calls ObterCustosDesdobramentos,
 * which uses ObterOrigensDependentes to widen the origin filter, sums what is already split and
 * turns the remainder into a suggested value and percentage. Company and branch come from the
 * constructor, so one instance serves one company and branch.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Negocios.Contabilidade.Dtos;
using Mivorio.Empresarial.Negocios.Contabilidade.Enum;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Contabilidade.OrcadoRealizado
{
    public class BuscarCustoDesdobradoServico
    {
        /// <summary>
        /// _codigoEmpresa and _codigoFilial scope the split query in ObterCustosDesdobramentos; the
        /// cost-center lookups filter by company only.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoUsuario;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;

        public BuscarCustoDesdobradoServico(BancoContextoBase contexto, int codigoUsuario, int codigoFilial, int codigoEmpresa)
        {
            this._contexto = contexto;
            this._codigoUsuario = codigoUsuario;
            this._codigoFilial = codigoFilial;
            this._codigoEmpresa = codigoEmpresa;
        }

        /// <summary>
        /// Both dates must lie within DataInicio and DataFim of the first related CustosOrcados
        /// row; no other budget rows are compared. Returns null when no cost center matches.
        /// </summary>
        public CustoCentroCusto BuscarCustosDesdobrados(int codigoCentroCusto, DateTime dataIncio, DateTime dataFim)
        {
            return _contexto
                .BuscarTodosRegistros<CustoCentroCusto>(x =>
                x.CodigoEmpresa == _codigoEmpresa
                && x.CodigoCentroCusto == codigoCentroCusto
                && dataIncio >= x.CustosOrcados.FirstOrDefault().DataInicio
                && dataIncio <= x.CustosOrcados.FirstOrDefault().DataFim
                && dataFim >= x.CustosOrcados.FirstOrDefault().DataInicio
                && dataFim <= x.CustosOrcados.FirstOrDefault().DataFim
                )
                .LoadWith(x => x.CustosDesdobrados)
                .LoadWith(y => y.CustosOrcados)
                .FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as BuscarCustosDesdobrados, but the period comes from the first
        /// ReceitasRealizar row, and that collection is loaded instead of CustosOrcados.
        /// </summary>
        public CustoCentroCusto BuscarCustosDesdobradosReceita(int codigoCentroCusto, DateTime dataIncio, DateTime dataFim)
        {
            return _contexto
                .BuscarTodosRegistros<CustoCentroCusto>(x =>
                x.CodigoEmpresa == _codigoEmpresa
                && x.CodigoCentroCusto == codigoCentroCusto
                && dataIncio >= x.ReceitasRealizar.FirstOrDefault().DataInicio
                && dataIncio <= x.ReceitasRealizar.FirstOrDefault().DataFim
                && dataFim >= x.ReceitasRealizar.FirstOrDefault().DataInicio
                && dataFim <= x.ReceitasRealizar.FirstOrDefault().DataFim
                )
                .LoadWith(x => x.CustosDesdobrados)
                .LoadWith(y => y.ReceitasRealizar)
                .FirstOrDefault();
        }

        /// <summary>
        /// Matches on launch code alone, with no company or branch filter, and returns the first
        /// split row or null.
        /// </summary>
        public CustosDesdobrados ObterCustosDesdobradosPorLancamento(int codigoLancamento)
        {
            return _contexto.CustosDesdobrados.FirstOrDefault(x => x.CodigoLancamento == codigoLancamento);
        }

        public ObterValoresSugeridosDesdobramentoCustoRetornoDto ObterValoresSugeridos(ObterValoresSugeridosDesdobramentoCustoEnvioDto dto)
        {
            // Keeps the percentage division below from dividing by zero; a non-positive total
            // yields zero for both value and percentage.
            if (dto.ValorTotalDesdobramento <= 0)
                return new ObterValoresSugeridosDesdobramentoCustoRetornoDto();

            var desdobramentos = ObterCustosDesdobramentos(dto);

            // Sum over an empty list is 0, so when nothing has been split yet the full total is
            // suggested at 100%.
            var valorJaEmprestado = desdobramentos.Sum(x => x.ValorCusto);
            var valorASugerio = dto.ValorTotalDesdobramento - valorJaEmprestado;

            // When existing splits cover or exceed the total, the whole total is suggested rather
            // than a negative amount. Example: total 1000 with 400 split gives 600 at 60%; with
            // 1200 split it gives value 1000.
            var valorCustoSugerido = valorASugerio <= 0 ? dto.ValorTotalDesdobramento : valorASugerio;
            var percentualSugerido = (valorASugerio / dto.ValorTotalDesdobramento) * 100;

            // A zero or negative remainder produces a non-positive percentage, which becomes 100
            // to match the value fallback above.
            return new ObterValoresSugeridosDesdobramentoCustoRetornoDto(percentualSugerido <= 0 ? 100 : percentualSugerido, valorCustoSugerido);
        }

        private List<CustosDesdobrados> ObterCustosDesdobramentos(ObterValoresSugeridosDesdobramentoCustoEnvioDto dto)
        {
            // ToList is needed because ConvertAll is a List method; the resulting int codes are
            // compared against CodigoOrigem.
            var tiposOrigemDependentes = ObterOrigensDependentes(dto).ToList();
            return _contexto.CustosDesdobrados
                .Where(x =>
                x.CodigoEmpresa == _codigoEmpresa
                && x.CodigoFilial == _codigoFilial
                && x.CodigoLancamento == dto.CodigoLancamento
                && tiposOrigemDependentes.ConvertAll(y => (int)y).Contains(x.CodigoOrigem)
                && (dto.NumeroParcela <= 0 || x.NumeroParcela == dto.NumeroParcela)
                && (dto.CodigoItemParcela <= 0 || x.CodigoItemParcela == dto.CodigoItemParcela)
                && (dto.CodigoItemNotaFiscal <= 0 || x.CodigoItemNotaFiscal == dto.CodigoItemNotaFiscal)
                )
                .ToList();
        }

        /// <summary>
        /// Maps a header origin to itself plus its item-level counterpart, so splits recorded on
        /// either are summed together.
        /// </summary>
        private OrigemCustosDesdobramentosEnum[] ObterOrigensDependentes(ObterValoresSugeridosDesdobramentoCustoEnvioDto dto)
        {
            switch (dto.Origem)
            {
                case OrigemCustosDesdobramentosEnum.NotasDeEntrada: return new OrigemCustosDesdobramentosEnum[] { OrigemCustosDesdobramentosEnum.NotasDeEntrada, OrigemCustosDesdobramentosEnum.NotasDeEntradaItens };
                case OrigemCustosDesdobramentosEnum.NotasDeVenda:
                    // For sales notes, a nonzero invoice item limits the search to NotasDeVenda
                    // alone; otherwise NotasDeVendaServico is included as well.
                    if (dto.CodigoItemNotaFiscal != 0)
                        return new OrigemCustosDesdobramentosEnum[] { dto.Origem };
                    return new OrigemCustosDesdobramentosEnum[] { OrigemCustosDesdobramentosEnum.NotasDeVenda, OrigemCustosDesdobramentosEnum.NotasDeVendaServico };
                case OrigemCustosDesdobramentosEnum.OutrasNotas: return new OrigemCustosDesdobramentosEnum[] { OrigemCustosDesdobramentosEnum.OutrasNotas, OrigemCustosDesdobramentosEnum.OutrasNotasItens };
                case OrigemCustosDesdobramentosEnum.OrdemDeServico: return new OrigemCustosDesdobramentosEnum[] { OrigemCustosDesdobramentosEnum.OrdemDeServico, OrigemCustosDesdobramentosEnum.OrdemDeServicoItens };
                case OrigemCustosDesdobramentosEnum.OrdemDeCompra: return new OrigemCustosDesdobramentosEnum[] { OrigemCustosDesdobramentosEnum.OrdemDeCompra, OrigemCustosDesdobramentosEnum.OrdemDeCompraItens };
                // Any other origin, including the item-level origins themselves, matches only
                // itself.
                default: return new OrigemCustosDesdobramentosEnum[] { dto.Origem };
            }
        }
    }
}
