/*
 * Builds the SQL that sums item-level values of one issued invoice (CD_NOTA = _codigoLancamento)
 * from TBL_NOTAS_EMITIDAS_ITENS. Only item columns feed the result. Services, IOF and retained
 * taxes are literal zeros, and VL_PRODUTOS, VL_TOTAL and VL_PRODUTOS_SERVICOS all derive from the
 * items' VL_TOTAL. The GROUP BY holds the accounting table and many item value columns, so the
 * result has one row per distinct combination of those values rather than one row per invoice.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOutrasNotasItens : ContabilizacaoValor
    {
        public ContabilizacaoValorOutrasNotasItens(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
            : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var Sql = new StringBuilder();
            // CD_TABELA_CONTABIL comes from the items, so items posting to different accounting
            // tables land in different rows.
            Sql.AppendLine("SELECT ITENS.CD_TABELA_CONTABIL, ");
            Sql.AppendLine("       0 AS VL_ADUANEIRO,");
            Sql.AppendLine("       SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            Sql.AppendLine("       SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_BASE_II, 0)) AS VL_BASE_II, ");
            Sql.AppendLine("       SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            Sql.AppendLine("       SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
            Sql.AppendLine("       0 AS VL_COFINS_RETIDO, ");
            Sql.AppendLine("       0 AS VL_CSLL_RETIDO, ");
            Sql.AppendLine("       SUM(ITENS.VL_FRETE) AS VL_FRETE, ");
            Sql.AppendLine("       0 AS VL_FRETEAP,");
            Sql.AppendLine("       SUM(ITENS.VL_FRETE_FOB) AS VL_FRETE_FOB, ");
            Sql.AppendLine("       SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
            Sql.AppendLine("       SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_II, 0)) AS VL_II, ");
            Sql.AppendLine("       0 AS VL_INSS_RETIDO, ");
            Sql.AppendLine("       0 AS VL_IOF,");
            Sql.AppendLine("       SUM(ITENS.VL_IPI) AS VL_IPI, ");
            Sql.AppendLine("       0 AS VL_ISS_RETIDO, ");
            Sql.AppendLine("       SUM(ITENS.VL_PIS) AS VL_PIS, ");
            Sql.AppendLine("       0 AS VL_PIS_RETIDO, ");
            // With no services counted, VL_PRODUTOS, VL_TOTAL and VL_PRODUTOS_SERVICOS carry the
            // same item sum. The exception is a row whose totals are NULL, where only the ISNULL
            // version becomes 0.
            Sql.AppendLine("       SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
            Sql.AppendLine("       SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
            Sql.AppendLine("       0 AS VL_SERVICOS, ");
            Sql.AppendLine("       SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            Sql.AppendLine("       (SUM(ISNULL(ITENS.VL_TOTAL, 0))) AS VL_PRODUTOS_SERVICOS, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_FCP_ST,0)) AS VL_FCP_ST, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS, ");
            // Average cost times quantity per item, summed. For example, 3 units at 2.5 give 7.5,
            // and a NULL in either factor counts as 0.
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_CUSTO_MEDIO * ITENS.NR_QUANTIDADE, 0)) AS VL_CUSTO_MEDIO, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_DESCONTO_ITEM, 0)) AS VL_DESCONTO_ITEM, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_DESCONTO_RATEADO, 0)) AS VL_DESCONTO_RATEADO,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_ICMS_DESONERADO, 0)) AS VL_ICMS_DESONERADO, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_BASE_CBS, 0)) AS VL_BASE_CBS,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_CBS, 0)) AS VL_CBS,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_BASE_IBS_MUNICIPAL, 0)) AS VL_BASE_IBS_MUNICIPAL,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_IBS_MUNICIPAL, 0)) AS VL_IBS_MUNICIPAL,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_BASE_IMPOSTO_SELETIVO, 0)) AS VL_BASE_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_IMPOSTO_SELETIVO, 0)) AS VL_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_BASE_IBS_ESTADUAL, 0)) AS VL_BASE_IBS_ESTADUAL,");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_IBS_ESTADUAL, 0)) AS VL_IBS_ESTADUAL");
            Sql.AppendLine("  FROM dbo.TBL_NOTAS_EMITIDAS NOTAS_FATURAMENTO ");
            // With the LEFT JOIN, an invoice without items still returns one row. Its
            // CD_TABELA_CONTABIL is NULL, plain SUMs are NULL, and ISNULL-wrapped sums are 0.
            Sql.AppendLine("  LEFT JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS ITENS ");
            Sql.AppendLine("    ON NOTAS_FATURAMENTO.CD_NOTA = ITENS.CD_NOTA ");
            Sql.AppendLine($"WHERE NOTAS_FATURAMENTO.CD_NOTA =  {_codigoLancamento}");
            // Grouping also covers columns that are not selected, such as VL_UNITARIO and
            // VL_OUTRAS. Two items alike in every grouped column merge into one row, so totals of
            // 100 and 40 give VL_PRODUTOS 140. If they differ in any grouped column, such as
            // VL_ICMS, they stay as two rows.
            Sql.AppendLine(" GROUP BY ITENS.CD_TABELA_CONTABIL, ");
            Sql.AppendLine("       ITENS.VL_BASE_ICMS, ");
            Sql.AppendLine("       ITENS.VL_BASE_ICMS_SUBST, ");
            Sql.AppendLine("       ITENS.VL_BASE_IPI, ");
            Sql.AppendLine("       ITENS.VL_COFINS, ");
            Sql.AppendLine("       ITENS.VL_FRETE, ");
            Sql.AppendLine("       ITENS.VL_FRETE_FOB, ");
            Sql.AppendLine("       ITENS.VL_ICMS, ");
            Sql.AppendLine("       ITENS.VL_ICMS_SUBST, ");
            Sql.AppendLine("       ITENS.VL_IPI, ");
            Sql.AppendLine("       ITENS.VL_PIS, ");
            Sql.AppendLine("       ITENS.VL_CUSTO_MEDIO,");
            Sql.AppendLine("       ITENS.VL_OUTRAS, ");
            Sql.AppendLine("       ITENS.VL_ICMS_DESONERADO, ");
            Sql.AppendLine("       ITENS.VL_DESCONTO_ITEM, ");
            Sql.AppendLine("       ITENS.VL_UNITARIO, ");
            Sql.AppendLine("       ITENS.VL_SEGURO,");
            Sql.AppendLine("       ITENS.VL_BASE_CBS,");
            Sql.AppendLine("	       ITENS.VL_CBS,");
            Sql.AppendLine("	       ITENS.VL_BASE_IBS_MUNICIPAL,");
            Sql.AppendLine("	       ITENS.VL_IBS_MUNICIPAL,");
            Sql.AppendLine("	       ITENS.VL_BASE_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	       ITENS.VL_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	       ITENS.VL_BASE_IBS_ESTADUAL,");
            Sql.AppendLine("	       ITENS.VL_IBS_ESTADUAL");

            return Sql.ToString();
        }
    }
}
