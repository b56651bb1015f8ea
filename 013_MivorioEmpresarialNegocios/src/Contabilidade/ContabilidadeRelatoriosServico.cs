/*
 * Builds the accumulated budget-versus-actual cost report for one user and writes it to a
 * temporary table through the accounting repository. The public entry point clears the instance
 * list and runs up to three repository queries, one per report mode, adding all their rows to that
 * list. It then groups the rows by company, branch, classification family and management account
 * family and sums each group into one row. Each query gets the caller's filter plus a
 * competence-date clause built for its mode, and a mode-specific column pair. Because results
 * accumulate in an instance field, one instance should not run two reports at the same time.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Negocios.Contabilidade.Enum;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class ContabilidadeRelatoriosServico
    {
        #region Campos

        private readonly ContabilidadeRepositorio _contabilidadeRepositorio;
        private readonly int _codigoUsuario;
        /// <summary>
        /// Rows from every query of the current report, before grouping; cleared at the start of
        /// each report.
        /// </summary>
        private List<DadosCustoOrcadoRealizadoAcumulado> _dadosMapaOrcadoRealizado = new List<DadosCustoOrcadoRealizadoAcumulado>();

        #endregion Campos

        #region Construtores

        public ContabilidadeRelatoriosServico(IRepositorioBase repositorioBase, int codigoUsuario)
        {
            _contabilidadeRepositorio = new ContabilidadeRepositorio(repositorioBase);
            _codigoUsuario = codigoUsuario;
        }

        #endregion Construtores

        #region Métodos Privados

        /// <summary>
        /// Folds one group into a single row by summing all six value fields, so each column is
        /// filled by whichever query supplied it. The key fields come from the first row. Groups
        /// from GroupBy are never empty, so FirstOrDefault always finds a row here.
        /// </summary>
        private DadosCustoOrcadoRealizadoAcumulado PopularDadosCustoOrcadoRealizadoAcumulado(List<DadosCustoOrcadoRealizadoAcumulado> dado, string dataCompetenciaAnalise)
        {
            return new DadosCustoOrcadoRealizadoAcumulado
            {
                ValorOrcadoMes = dado.Sum(y => y.ValorOrcadoMes),
                ValorCustoRealizadoMes = dado.Sum(y => y.ValorCustoRealizadoMes),
                ValorOrcadoAteMes = dado.Sum(y => y.ValorOrcadoAteMes),
                ValorCustoRealizadoAteMes = dado.Sum(y => y.ValorCustoRealizadoAteMes),
                ValorOrcadoAteMesAnterior = dado.Sum(y => y.ValorOrcadoAteMesAnterior),
                ValorCustoRealizadoAteMesAnterior = dado.Sum(y => y.ValorCustoRealizadoAteMesAnterior),
                CodigoEmpresa = dado.FirstOrDefault().CodigoEmpresa,
                CodigoFilial = dado.FirstOrDefault().CodigoFilial,
                DataCompetencia = dataCompetenciaAnalise,
                CodigoUsuario = _codigoUsuario,
                DescricaoClassificacaoFamilia = dado.FirstOrDefault().DescricaoClassificacaoFamilia,
                DescricaoContaGerencialFamilia = dado.FirstOrDefault().DescricaoContaGerencialFamilia
            };
        }

        /// <summary>
        /// Queries run in this order: AteMes, then Mes only when a competence is given, then
        /// AteMesAnterior. Each one passes its own column pair and filter clause.
        /// </summary>
        private void PopularDadosMapaOrcadoRealizadoNaoAgrupado(string filtros, string dataInicial, string dataFinal, string dataCompetenciaAnalise)
        {
            (string nomeColunaOrcado, string nomeColunaCusto)
                    = RetornarNomeColunas(ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMes);

            _contabilidadeRepositorio.BuscarDadosCustoMapaOrcadoRealizadoMes(TratarFiltros(filtros, dataInicial, dataFinal,
                dataCompetenciaAnalise, ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMes), (nomeColunaOrcado, nomeColunaCusto))
                .ForEach((x) =>
                {
                    _dadosMapaOrcadoRealizado.Add(x);
                });

            // With an empty competence the Mes query is skipped, so the monthly values of every
            // group sum to zero.
            if (dataCompetenciaAnalise != "")
            {

                (nomeColunaOrcado, nomeColunaCusto)
                        = RetornarNomeColunas(ModoRelatorioOrcadoRealizadoAcumuladoEnum.Mes);

                _contabilidadeRepositorio.BuscarDadosCustoMapaOrcadoRealizadoMes(
                    TratarFiltros(filtros, dataInicial, dataFinal, dataCompetenciaAnalise,
                    ModoRelatorioOrcadoRealizadoAcumuladoEnum.Mes), (nomeColunaOrcado, nomeColunaCusto))
                    .ForEach((x) =>
                    {
                        _dadosMapaOrcadoRealizado.Add(x);
                    });
            }

            (nomeColunaOrcado, nomeColunaCusto)
                     = RetornarNomeColunas(ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMesAnterior);

            _contabilidadeRepositorio.BuscarDadosCustoMapaOrcadoRealizadoMes(
                TratarFiltros(filtros, dataInicial, dataFinal, dataCompetenciaAnalise,
                ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMesAnterior), (nomeColunaOrcado, nomeColunaCusto))
                .ForEach((x) =>
                {
                    _dadosMapaOrcadoRealizado.Add(x);
                });
        }

        /// <summary>
        /// The tuple key makes rows that match on all four fields from different queries fall into
        /// the same group.
        /// </summary>
        private List<DadosCustoOrcadoRealizadoAcumulado> PopularDadosMapaOrcadoRealizadoAgrupado(string dataCompetenciaAnalise)
        {
            return _dadosMapaOrcadoRealizado.GroupBy(x => (x.CodigoEmpresa, x.CodigoFilial, x.DescricaoClassificacaoFamilia, x.DescricaoContaGerencialFamilia))
                .ToList()
                .Select(x => PopularDadosCustoOrcadoRealizadoAcumulado(x.ToList(), dataCompetenciaAnalise))
                .ToList();
        }

        /// <summary>
        /// Any mode other than Mes and AteMes falls through to the previous-month pair.
        /// </summary>
        private (string nomeColunaOrcado, string nomeColunaCusto) RetornarNomeColunas(ModoRelatorioOrcadoRealizadoAcumuladoEnum modo)
        {
            if (modo == ModoRelatorioOrcadoRealizadoAcumuladoEnum.Mes)
                return ("ValorOrcadoMes", "ValorCustoRealizadoMes");

            if (modo == ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMes)
                return ("ValorOrcadoAteMes", "ValorCustoRealizadoAteMes");

            return ("ValorOrcadoAteMesAnterior", "ValorCustoRealizadoAteMesAnterior");
        }

        /// <summary>
        /// Appends a competence clause to the caller's filter. DT_COMPETENCIA is month/year text,
        /// and '01/' is prefixed so it can be converted to a date. Dates are parsed with
        /// Convert.ToDateTime under the current culture.
        /// </summary>
        private string TratarFiltros(string filtros, string dataInicial, string dataFinal, string dataCompetenciaAnalise, ModoRelatorioOrcadoRealizadoAcumuladoEnum modo)
        {
            string dataInicialFiltro = RetornarMesAno(dataInicial);
            string dataFinalFiltro = RetornarMesAno(dataFinal);
            // End of the previous-month range: one month before dataFinal, unless that falls
            // before dataInicial. For example, a start in month 1 and an end in month 5 give a
            // range ending in month 4. When start and end are in the same month, the range ends at
            // dataFinal's month, the same as AteMes.
            string dataFinalMesAnterior = Convert.ToDateTime(dataFinal).AddMonths(-1) >= Convert.ToDateTime(dataInicial) ? RetornarMesSubtraidoAno(dataFinal, 1) : RetornarMesAno(dataFinal);

            if (modo == ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMes)
            {
                filtros = filtros + $" AND (CONVERT(DATETIME, CONCAT('01/', DT_COMPETENCIA)) BETWEEN '01/{dataInicialFiltro}' AND '01/{dataFinalFiltro}')";
            }
            else if (modo == ModoRelatorioOrcadoRealizadoAcumuladoEnum.Mes)
            {
                // Single quotes in the competence are doubled so the value stays inside the SQL
                // string literal.
                filtros = filtros + $" AND (CONVERT(DATETIME, CONCAT('01/', DT_COMPETENCIA)) = '01/{dataCompetenciaAnalise?.Replace("'", "''")}')";
            }
            else if (modo == ModoRelatorioOrcadoRealizadoAcumuladoEnum.AteMesAnterior)
            {
                filtros = filtros + $" AND (CONVERT(DATETIME, CONCAT('01/', DT_COMPETENCIA)) BETWEEN '01/{dataInicialFiltro}' AND '01/{dataFinalMesAnterior}')";
            }

            return filtros;
        }

        private string RetornarMesAno(string data)
        {
            return(Convert.ToDateTime(data).ToString("MM/yyyy"));
        }

        /// <summary>
        /// Subtracts the given number of months, not days, and returns the result formatted as
        /// MM/yyyy.
        /// </summary>
        private string RetornarMesSubtraidoAno(string data, int dias)
        {
            DateTime dataTratada = Convert.ToDateTime(data);
            dataTratada = dataTratada.AddMonths(-dias);
            return (dataTratada.ToString("MM/yyyy"));
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        public void InserirRelatorioContabilidadeOrcadoRealizadoAcumulado(string filtros, string dataInicial, string dataFinal, string dataCompetenciaAnalise)
        {
            // The list is an instance field, so without this clear a second call would also sum
            // the previous report's rows.
            _dadosMapaOrcadoRealizado.Clear();
            PopularDadosMapaOrcadoRealizadoNaoAgrupado(filtros, dataInicial, dataFinal, dataCompetenciaAnalise);

            // The grouped rows replace this user's temporary data in a single repository call.
            _contabilidadeRepositorio.LimparInserirTmpCustoOrcadoRealizadoAcumulado(PopularDadosMapaOrcadoRealizadoAgrupado(dataCompetenciaAnalise), _codigoUsuario);
        }

        #endregion Métodos Públicos
    }
}
