/*
 * Builds the SQL text that reads one sales invoice's values for accounting, as a single row. Most
 * amounts come straight from the invoice header table. Item-level figures and withheld taxes are
 * first totalled per invoice in two derived tables, ITENS and SERVICOS, and then left-joined to
 * the header. The constructor forwards its four arguments to ContabilizacaoValor unchanged, and
 * ObterSqlLancamento only returns the string.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorNotaVenda : ContabilizacaoValor
    {
        public ContabilizacaoValorNotaVenda(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        /// <summary>
        /// Fragments are added with Append, not AppendLine, so the whole query is one line. Each
        /// fragment must keep its own leading or trailing space, or two words run together. Each
        /// derived table has at most one row per CD_LANCAMENTO, so the outer SUMs each see a single
        /// value and the GROUP BY leaves one row per invoice. An invoice code with no header row
        /// returns no row.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sb = new StringBuilder();

            sb.Append("SELECT NOTAS_FATURAMENTO.CD_TABELA_CONTABIL, ");
            // VL_ADUANEIRO, VL_FRETEAP and VL_IOF are returned as literal 0, so they need no GROUP
            // BY entry.
            sb.Append("       0 AS VL_ADUANEIRO,");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_ICMS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_ICMS_SUBST, ");
            sb.Append("       SUM(ISNULL(ITENS.VL_BASE_II, 0)) AS VL_BASE_II, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_IPI, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_COFINS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_COFINS_SERVICOS, ");
            // Withheld COFINS, CSLL, INSS, ISS and PIS come from SERVICOS, but withheld IRRF is
            // read from the header.
            sb.Append("       SUM(ISNULL(SERVICOS.VL_COFINS_RETIDO, 0)) AS VL_COFINS_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_CSLL, ");
            sb.Append("       SUM(ISNULL(SERVICOS.VL_CSLL_RETIDO, 0)) AS VL_CSLL_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_DESCONTO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_DESCONTO_ITENS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_FRETE, ");
            sb.Append("       0 AS VL_FRETEAP,");
            sb.Append("       NOTAS_FATURAMENTO.VL_FRETE_FOB, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS_SUBST AS VL_ICMS_SUBST, ");
            sb.Append("       SUM(ISNULL(ITENS.VL_II, 0)) AS VL_II, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_INSS, ");
            sb.Append("       SUM(ISNULL(SERVICOS.VL_INSS_RETIDO, 0)) AS VL_INSS_RETIDO, ");
            sb.Append("       0 AS VL_IOF,");
            sb.Append("       NOTAS_FATURAMENTO.VL_IPI, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_IRRF, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_IRRF_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ISS, ");
            sb.Append("       SUM(ISNULL(SERVICOS.VL_ISS_RETIDO, 0)) AS VL_ISS_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PIS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PIS_SERVICOS, ");
            sb.Append("       SUM(ISNULL(SERVICOS.VL_PIS_RETIDO, 0)) AS VL_PIS_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PRODUTOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_SEGURO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_SERVICOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_TOTAL, ");
            // Adds the item and service totals, with a missing side counted as 0. Items of 500 and
            // services of 200 give 700; an invoice with no service lines gives 500 + 0 = 500.
            sb.Append("       (SUM(ISNULL(ITENS.VL_TOTAL, 0)) + SUM(ISNULL(SERVICOS.VL_TOTAL, 0))) AS VL_PRODUTOS_SERVICOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_OUTRAS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS_DESONERADO, ");
            sb.Append("	     SUM(ISNULL(ITENS.VL_FCP_ST,0)) AS VL_FCP_ST, ");
            sb.Append("	     SUM(ISNULL(ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS, ");
            sb.Append("	     SUM(ISNULL(ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS, ");
            // VL_CUSTO_MEDIO is a total cost, not an average: ITENS sums unit average cost times
            // quantity, so 2 units at 10 and 3 at 4 give 32.
            sb.Append("	     SUM(ISNULL(ITENS.VL_CUSTO_MEDIO, 0)) AS VL_CUSTO_MEDIO, ");
            sb.Append("	     SUM(ISNULL(ITENS.VL_DESCONTO_ITEM, 0)) AS VL_DESCONTO_ITEM, ");
            sb.Append("	     NOTAS_FATURAMENTO.VL_BASE_CBS,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_CBS,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_BASE_IBS_MUNICIPAL,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_IBS_MUNICIPAL,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_BASE_IMPOSTO_SELETIVO,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_IMPOSTO_SELETIVO,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_BASE_IBS_ESTADUAL,");
            sb.Append("	     NOTAS_FATURAMENTO.VL_IBS_ESTADUAL");
            // Unlike the purchase queries, these tables are read without NOLOCK hints.
            sb.Append("  FROM dbo.TBL_NOTAS_FATURAMENTO NOTAS_FATURAMENTO ");
            // Both derived tables are left-joined, so an invoice with only products, only services
            // or neither still yields its row. Their inner SUMs return NULL when every value is
            // NULL, and the outer ISNULL turns that into 0.
            sb.Append("  LEFT JOIN (SELECT CD_LANCAMENTO, SUM(VL_BASE_II) AS VL_BASE_II, SUM(VL_II) AS VL_II, SUM(VL_TOTAL) AS VL_TOTAL, ");
            sb.Append("                    SUM(VL_FCP_ST) AS VL_FCP_ST, SUM(VL_FCP_ICMS) AS VL_FCP_ICMS, SUM(VL_ISENTAS_ICMS) AS VL_ISENTAS_ICMS, ");
            sb.Append("                    SUM(VL_CUSTO_MEDIO * NR_QUANTIDADE) AS VL_CUSTO_MEDIO, SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM ");
            sb.Append("               FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS GROUP BY CD_LANCAMENTO) ITENS ");
            sb.Append("    ON NOTAS_FATURAMENTO.CD_LANCAMENTO = ITENS.CD_LANCAMENTO ");
            sb.Append("  LEFT JOIN (SELECT CD_LANCAMENTO, SUM(VL_COFINS_RETIDO) AS VL_COFINS_RETIDO, SUM(VL_CSLL_RETIDO) AS VL_CSLL_RETIDO, ");
            sb.Append("                    SUM(VL_INSS_RETIDO) AS VL_INSS_RETIDO, SUM(VL_ISS_RETIDO) AS VL_ISS_RETIDO, SUM(VL_PIS_RETIDO) AS VL_PIS_RETIDO, ");
            sb.Append("                    SUM(VL_TOTAL) AS VL_TOTAL FROM dbo.TBL_NOTAS_FATURAMENTO_SERVICOS GROUP BY CD_LANCAMENTO) SERVICOS ");
            sb.Append("    ON NOTAS_FATURAMENTO.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO ");
            // _codigoLancamento is written into the text as an integer. The filter applies to the
            // header, and the derived tables join on the same code.
            sb.Append($"WHERE NOTAS_FATURAMENTO.CD_LANCAMENTO = {_codigoLancamento} ");
            // Every header column in the SELECT must appear here, including VL_ICMS_SUBST, which
            // is selected under the same name through an alias.
            sb.Append(" GROUP BY NOTAS_FATURAMENTO.CD_TABELA_CONTABIL, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_ICMS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_ICMS_SUBST, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_IPI, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_COFINS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_COFINS_SERVICOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_CSLL, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_DESCONTO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_DESCONTO_ITENS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_FRETE, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_FRETE_FOB, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS_SUBST, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_INSS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_IPI, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_IRRF, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_IRRF_RETIDO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ISS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PIS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PIS_SERVICOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_PRODUTOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_SEGURO, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_SERVICOS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_TOTAL,");
            sb.Append("       NOTAS_FATURAMENTO.VL_OUTRAS, ");
            sb.Append("       NOTAS_FATURAMENTO.VL_ICMS_DESONERADO,");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_CBS,");
            sb.Append("       NOTAS_FATURAMENTO.VL_CBS,");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_IBS_MUNICIPAL,");
            sb.Append("       NOTAS_FATURAMENTO.VL_IBS_MUNICIPAL,");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_IMPOSTO_SELETIVO,");
            sb.Append("       NOTAS_FATURAMENTO.VL_IMPOSTO_SELETIVO,");
            sb.Append("       NOTAS_FATURAMENTO.VL_BASE_IBS_ESTADUAL,");
            sb.Append("       NOTAS_FATURAMENTO.VL_IBS_ESTADUAL");
            return sb.ToString();
        }
    }
}
