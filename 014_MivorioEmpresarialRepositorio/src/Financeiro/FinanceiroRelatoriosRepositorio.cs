/*
 * Builds and runs SQL for the cash-flow report, which compares forecast and actual amounts,
 * through the repository base shared by the enterprise repositories. Each Inserir method passes
 * the text from its matching RetornarSql builder straight to ExecutarComando and returns nothing.
 * BuscarContaCorrenteInvalida instead reads account codes from TMP_SALDO_CONTA_CORRENTE, limited
 * by company and branch lists that FormatarListaCodigosNumericos cleans first. Both paths use the
 * single _repositorioBase taken at construction, so every call goes through that one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    public partial class FinanceiroRelatoriosRepositorio
    {
        #region Atributos

        private readonly IRepositorioBase _repositorioBase;
        private readonly int _codigoUsuario;

        #endregion

        #region Construtores

        public FinanceiroRelatoriosRepositorio(int codigoUsuario)
        {
            // The base is taken from RepositorioBaseEmpresarial.ObterInstancia instead of being
            // passed in, so every instance of this class uses whatever that property returns.
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
            _codigoUsuario = codigoUsuario;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Both arguments are semicolon-separated code lists, and any entry that is not an integer
        /// is dropped before it reaches the SQL.
        /// </summary>
        public List<int> BuscarContaCorrenteInvalida(string codigoEmpresas, string codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            sql.AppendLine("FROM TMP_SALDO_CONTA_CORRENTE");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = TMP_SALDO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            var empresas = FormatarListaCodigosNumericos(codigoEmpresas);
            var filiais = FormatarListaCodigosNumericos(codigoFilial);
            // An account matches if its company is outside the list. When the company list is
            // empty, this becomes 1 = 1, so the whole WHERE is true and every joined row comes
            // back.
            sql.AppendLine("WHERE " + (empresas.Length == 0 ? "1 = 1" : "TBL_FINANCEIRO_CONTA_CORRENTE.CD_EMPRESA NOT IN(" + empresas + ")"));
            // The branch test counts only for accounts with X_EXIBIR_TODAS_FILIAIS = 0. When the
            // branch list is empty, the group reduces to just that flag test.
            sql.AppendLine("  OR (" + (filiais.Length == 0 ? "1 = 1" : "TBL_FINANCEIRO_CONTA_CORRENTE.CD_FILIAL NOT IN(" + filiais + ")") + " AND TBL_FINANCEIRO_CONTA_CORRENTE.X_EXIBIR_TODAS_FILIAIS = 0)");

            // The query returns a single integer column, and the result is turned into a list so
            // the caller gets the rows already read.
            return _repositorioBase.BuscarTodosPorQuery<int>(sql.ToString()).ToList();
        }

        /// <summary>
        /// Every Inserir method follows this pattern: build the SQL from the given filters, then
        /// run it as a command with no result, so any failure comes from ExecutarComando.
        /// </summary>
        public void InserirRelatorioFluxoCaixaPrevistoRealizadoPagamentosCP(string filtro, string filtroTitulosAPagar)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioPagamentosCP(filtro, filtroTitulosAPagar));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoPagamentosCD(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioPagamentosCD(filtro));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoRecebimentosCR(string filtro, string filtroTitulosAReceber)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioRecebimentosCR(filtro, filtroTitulosAReceber));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoRecebimentosCD(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioRecebimentosCD(filtro));
        }

        /// <summary>
        /// The operation code is passed on to the builder unchanged, as are the entry and exit
        /// transfer filters.
        /// </summary>
        public void InserirRelatorioFluxoCaixaPrevistoRealizadoTransferenciasEntradasTRF(string filtro, string filtroTransferenciasContaCorrenteEntrada, int codigoOperacao)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioTransferenciasEntradasTRF(filtro, filtroTransferenciasContaCorrenteEntrada, codigoOperacao));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoTransferenciasSaidasTRF(string filtro, string filtroTransferenciasContaCorrenteSaida, int codigoOperacao)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioTransferenciasSaidasTRF(filtro, filtroTransferenciasContaCorrenteSaida, codigoOperacao));
        }

        /// <summary>
        /// The number of days and the date type go to the builder without any check.
        /// </summary>
        public void InserirRelatorioFluxoCaixaPrevistoRealizadoContasReceberCR(string filtro, int numeroDiasAdicionarVencimento, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioContasReceberCR(filtro, numeroDiasAdicionarVencimento, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesReceberCRP(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesReceberCRP(filtro, tipoData));
        }
        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesPedidosPED(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesPedidosPED(filtro, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesChequesReceberCHQ(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesChequesReceberCHQ(filtro, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoContasPagarCP(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioContasPagarCP(filtro, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesPagarCPP(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesPagarCPP(filtro, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesChequesAbertosCHE(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesChequesAbertosCHE(filtro, tipoData));
        }

        public void InserirRelatorioFluxoCaixaPrevistoRealizadoProjecoesOrdemCompraORC(string filtro, int tipoData)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoRelatorioProjecoesOrdemCompraORC(filtro, tipoData));
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Splits on ';', trims each entry, keeps only text that int.TryParse accepts, then parses
        /// it again so the number is written in its normal form. For example, " 1; 02;abc;" becomes
        /// "1,2". An input with no valid entry gives an empty string, and a null input throws at
        /// Split.
        /// </summary>
        private static string FormatarListaCodigosNumericos(string codigos)
        {
            var codigosValidos = codigos
                .Split(';')
                .Select(codigo => codigo.Trim())
                .Where(codigo => int.TryParse(codigo, out _))
                .Select(codigo => int.Parse(codigo).ToString());

            return string.Join(",", codigosValidos);
        }

        #endregion
    }
}
