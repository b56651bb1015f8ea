/*
 * Builds the SQL text that totals one sales invoice per accounting table code. A derived table
 * unions two branches: goods items from TBL_NOTAS_FATURAMENTO_ITENS and service lines from
 * TBL_NOTAS_FATURAMENTO_SERVICOS. Each branch returns the same column list in the same order, with
 * zeros for the amounts it does not carry. The outer query then sums both branches per accounting
 * table, VL_OUTRAS and VL_FCP_ST. The branch code is kept in a local field so that both branches
 * can filter on it.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorNotaVendaNaturezaEstoque : ContabilizacaoValor
    {
        /// <summary>
        /// Copy of the branch code given to the constructor, interpolated into the join filter of
        /// both UNION branches.
        /// </summary>
        private readonly int _codigoFilial;

        public ContabilizacaoValorNotaVendaNaturezaEstoque(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
            : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) => _codigoFilial = codigoFilial;

        /// <summary>
        /// Returns the query as text. Fragments are joined with Append and no line breaks, so each
        /// fragment must begin or end with whitespace, or end with a comma, to keep tokens apart.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            StringBuilder sqlConsulta = new StringBuilder();

            sqlConsulta.Append($"SELECT PRODUTOS_SERVICOS.CD_TABELA_CONTABIL, ");
            // VL_ADUANEIRO, VL_FRETEAP and VL_IOF are fixed at 0 in the outer result.
            sqlConsulta.Append($"       0 AS VL_ADUANEIRO,");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_BASE_II) AS VL_BASE_II, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_COFINS) AS VL_COFINS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_COFINS_RETIDO) AS VL_COFINS_RETIDO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_CSLL) AS VL_CSLL, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_CSLL_RETIDO) AS VL_CSLL_RETIDO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_FRETE) AS VL_FRETE, ");
            sqlConsulta.Append($"       0 AS VL_FRETEAP,");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_FRETE_FOB) AS VL_FRETE_FOB, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_ICMS) AS VL_ICMS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_ICMS_SUBST ) AS VL_ICMS_SUBST, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_FCP_ICMS) AS VL_FCP_ICMS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_II) AS VL_II, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_INSS) AS VL_INSS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_INSS_RETIDO) AS VL_INSS_RETIDO, ");
            sqlConsulta.Append($"       0 AS VL_IOF,");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_IPI) AS VL_IPI, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_IRRF) AS VL_IRRF, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_ISS) AS VL_ISS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_ISS_RETIDO) AS VL_ISS_RETIDO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_PIS) AS VL_PIS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_PIS_RETIDO) AS VL_PIS_RETIDO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_PRODUTOS) AS VL_PRODUTOS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.NR_QUANTIDADE) AS NR_QUANTIDADE, ");
            // The goods branch sends VL_SERVICOS 0 and the service branch sends VL_PRODUTOS 0, so
            // goods of 200 plus services of 80 give 280. If either SUM is NULL, the addition is
            // NULL.
            sqlConsulta.Append($"       (SUM(PRODUTOS_SERVICOS.VL_PRODUTOS) + SUM(PRODUTOS_SERVICOS.VL_SERVICOS)) AS VL_PRODUTOS_SERVICOS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_SEGURO) AS VL_SEGURO, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_SERVICOS) AS VL_SERVICOS, ");
            sqlConsulta.Append($"       SUM(PRODUTOS_SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
            // The amount has already been multiplied per item in the goods branch, for example a
            // cost of 12.5 × 4 units = 50. Service rows add 0.
            sqlConsulta.Append($"       ISNULL(SUM(VL_CUSTO_MEDIO), 0) AS VL_CUSTO_MEDIO, "); //valor custo médio * quantidade do item
            // VL_OUTRAS and VL_FCP_ST are outer grouping keys. A goods row and a service row for
            // the same table merge into one result row only when these values match; service rows
            // always send 0.
            sqlConsulta.Append($"       VL_OUTRAS, ");
            sqlConsulta.Append($"       VL_FCP_ST, ");
            // The CBS, IBS and selective-tax columns are summed inside each branch and summed
            // here across goods and services.
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_BASE_CBS) AS VL_BASE_CBS,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_CBS) AS VL_CBS,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.Append($"	     SUM(PRODUTOS_SERVICOS.VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");
            // The column order inside both branches must match, because UNION ALL pairs columns by
            // position, not by name.
            sqlConsulta.Append($"  FROM ( ");
            // NULLIF turns a 0 into NULL, so a multiple table of 0 with a sales table of 35 yields
            // 35. When both are 0 or NULL the result is NULL, and the join below excludes that
            // row.
            sqlConsulta.Append($"           SELECT COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)) AS CD_TABELA_CONTABIL, ");
            sqlConsulta.Append($"                  SUM(VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sqlConsulta.Append($"                  SUM(VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            sqlConsulta.Append($"                  SUM(VL_BASE_II) AS VL_BASE_II, ");
            sqlConsulta.Append($"                  SUM(VL_BASE_IPI) AS VL_BASE_IPI, ");
            sqlConsulta.Append($"                  SUM(VL_ICMS) AS VL_ICMS, ");
            sqlConsulta.Append($"                  SUM(VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            sqlConsulta.Append($"                  SUM(NOTAS_FATURAMENTO_ITENS.VL_FCP_ICMS) AS VL_FCP_ICMS, ");
            sqlConsulta.Append($"                  SUM(VL_IPI) AS VL_IPI, ");
            sqlConsulta.Append($"                  SUM(VL_FRETE) AS VL_FRETE, ");
            sqlConsulta.Append($"                  0 AS VL_FRETEAP, ");
            sqlConsulta.Append($"                  SUM(VL_FRETE_FOB) AS VL_FRETE_FOB, ");
            sqlConsulta.Append($"                  SUM(VL_SEGURO) AS VL_SEGURO, ");
            sqlConsulta.Append($"                  SUM(VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sqlConsulta.Append($"                  SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sqlConsulta.Append($"                  SUM(VL_COFINS) AS VL_COFINS, ");
            // Goods rows carry no CSLL, INSS, IRRF or ISS, and none of the retained amounts.
            sqlConsulta.Append($"                  0 AS VL_CSLL, ");
            sqlConsulta.Append($"                  0 AS VL_INSS, ");
            sqlConsulta.Append($"                  0 AS VL_IRRF, ");
            sqlConsulta.Append($"                  0 AS VL_ISS, ");
            sqlConsulta.Append($"                  SUM(VL_PIS) AS VL_PIS, ");
            sqlConsulta.Append($"                  SUM(VL_II) AS VL_II, ");
            sqlConsulta.Append($"                  0 AS VL_COFINS_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_CSLL_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_INSS_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_IRRF_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_ISS_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_PIS_RETIDO, ");
            // For goods, VL_PRODUTOS and VL_TOTAL are the same item VL_TOTAL sum.
            sqlConsulta.Append($"                  SUM(VL_TOTAL) AS VL_PRODUTOS, ");
            sqlConsulta.Append($"                  SUM(NR_QUANTIDADE) AS NR_QUANTIDADE, ");
            sqlConsulta.Append($"                  0 AS VL_SERVICOS, ");
            sqlConsulta.Append($"                  SUM(VL_TOTAL) AS VL_TOTAL, ");
            // Multiplies per item before summing, so each item's quantity weights its own cost.
            // ISNULL gives 0 when no item has a value.
            sqlConsulta.Append($"                  ISNULL(SUM(VL_CUSTO_MEDIO* NR_QUANTIDADE), 0) AS VL_CUSTO_MEDIO, "); //valor custo médio * quantidade do item
            sqlConsulta.Append($"                  VL_OUTRAS, ");
            sqlConsulta.Append($"                  VL_FCP_ST, ");
            sqlConsulta.Append($"	                  SUM(VL_BASE_CBS) AS VL_BASE_CBS,");
            sqlConsulta.Append($"	                  SUM(VL_CBS) AS VL_CBS,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  SUM(VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  SUM(VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.Append($"	                  SUM(VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");
            // Goods come from invoice items whose CME has an accounting setup for the branch.
            sqlConsulta.Append($"             FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS NOTAS_FATURAMENTO_ITENS WITH (NOLOCK) ");
            sqlConsulta.Append($"             JOIN dbo.TBL_CME CME WITH (NOLOCK) ");
            sqlConsulta.Append($"               ON NOTAS_FATURAMENTO_ITENS.CD_CME = CME.CD_CME ");
            sqlConsulta.Append($"             JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ");
            sqlConsulta.Append($"               ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME ");
            sqlConsulta.Append($"              AND COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)) IS NOT NULL ");
            // The branch filter sits in the join condition, so items without a setup for this
            // branch are dropped.
            sqlConsulta.Append($"             AND CD_FILIAL = {_codigoFilial} ");
            sqlConsulta.Append($"           WHERE NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = {_codigoLancamento} ");
            // VL_OUTRAS, VL_FCP_ST and the CBS, IBS and selective-tax columns are also grouping
            // keys, so one accounting table can yield several goods rows when those values differ.
            sqlConsulta.Append($"            GROUP BY COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)), VL_OUTRAS, VL_FCP_ST, ");
            sqlConsulta.Append($"	                  VL_BASE_CBS,");
            sqlConsulta.Append($"	                  VL_CBS,");
            sqlConsulta.Append($"	                  VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  VL_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  VL_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.Append($"	                  VL_IBS_ESTADUAL");            
            // UNION ALL keeps every branch row, including identical ones, so no amount is lost
            // before the outer SUM.
            sqlConsulta.Append($"            UNION ALL ");
            // Services use the same accounting table choice. Goods-only amounts (ICMS, IPI, II,
            // freight, insurance, FCP) are 0 here.
            sqlConsulta.Append($"           SELECT COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)) AS CD_TABELA_CONTABIL, ");
            sqlConsulta.Append($"                  0 AS VL_BASE_ICMS, ");
            sqlConsulta.Append($"                  0 AS VL_BASE_ICMS_SUBST, ");
            sqlConsulta.Append($"                  0 AS VL_BASE_II, ");
            sqlConsulta.Append($"                  0 AS VL_BASE_IPI, ");
            sqlConsulta.Append($"                  0 AS VL_ICMS, ");
            sqlConsulta.Append($"                  0 AS VL_ICMS_SUBST, ");
            sqlConsulta.Append($"                  0 AS VL_FCP_ICMS, ");
            sqlConsulta.Append($"                  0 AS VL_IPI, ");
            sqlConsulta.Append($"                  0 AS VL_FRETE, ");
            sqlConsulta.Append($"                  0 AS VL_FRETEAP, ");
            sqlConsulta.Append($"                  0 AS VL_FRETE_FOB, ");
            sqlConsulta.Append($"                  0 AS VL_SEGURO, ");
            sqlConsulta.Append($"                  SUM(VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sqlConsulta.Append($"                  SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sqlConsulta.Append($"                  SUM(VL_COFINS) AS VL_COFINS, ");
            sqlConsulta.Append($"                  SUM(VL_CSLL) AS VL_CSLL, ");            
            sqlConsulta.Append($"                  SUM(VL_INSS) AS VL_INSS, ");
            sqlConsulta.Append($"                  SUM(VL_IRRF) AS VL_IRRF, ");
            sqlConsulta.Append($"                  SUM(VL_ISS) AS VL_ISS, ");
            sqlConsulta.Append($"                  SUM(VL_PIS) AS VL_PIS, ");
            sqlConsulta.Append($"                  0 AS VL_II, ");
            sqlConsulta.Append($"                  SUM(VL_COFINS_RETIDO) AS VL_COFINS_RETIDO, ");
            sqlConsulta.Append($"                  SUM(VL_CSLL_RETIDO) AS VL_CSLL_RETIDO, ");
            sqlConsulta.Append($"                  SUM(VL_INSS_RETIDO) AS VL_INSS_RETIDO, ");
            sqlConsulta.Append($"                  SUM(VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
            sqlConsulta.Append($"                  SUM(VL_ISS_RETIDO) AS VL_ISS_RETIDO, ");
            sqlConsulta.Append($"                  SUM(VL_PIS_RETIDO) AS VL_PIS_RETIDO, ");
            sqlConsulta.Append($"                  0 AS VL_PRODUTOS, ");
            sqlConsulta.Append($"                  0 AS NR_QUANTIDADE, ");
            // For services, VL_SERVICOS and VL_TOTAL are the same line VL_TOTAL sum.
            sqlConsulta.Append($"                  SUM(VL_TOTAL) AS VL_SERVICOS, ");
            sqlConsulta.Append($"                  SUM(VL_TOTAL) AS VL_TOTAL, ");
            // Services carry no average cost, VL_OUTRAS or VL_FCP_ST.
            sqlConsulta.Append($"                  0 AS VL_CUSTO_MEDIO, ");
            sqlConsulta.Append($"                  0 AS VL_OUTRAS, ");
            sqlConsulta.Append($"                  0 AS VL_FCP_ST, ");
            sqlConsulta.Append($"	                  SUM(VL_BASE_CBS) AS VL_BASE_CBS,");
            sqlConsulta.Append($"	                  SUM(VL_CBS) AS VL_CBS,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  SUM(VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  SUM(VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  SUM(VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.Append($"	                  SUM(VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");
            // Services come from invoice service lines whose CME has an accounting setup for the
            // branch.
            sqlConsulta.Append($"             FROM dbo.TBL_NOTAS_FATURAMENTO_SERVICOS NOTAS_FATURAMENTO_SERVICOS WITH (NOLOCK) ");
            sqlConsulta.Append($"             JOIN dbo.TBL_CME CME WITH (NOLOCK) ");
            sqlConsulta.Append($"               ON NOTAS_FATURAMENTO_SERVICOS.CD_CME = CME.CD_CME ");
            sqlConsulta.Append($"             JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ");
            sqlConsulta.Append($"               ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME ");
            sqlConsulta.Append($"              AND COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)) IS NOT NULL ");
            sqlConsulta.Append($"             AND CD_FILIAL = {_codigoFilial} ");
            // Lines are picked by invoice code from _codigoLancamento, and the branch is checked
            // again on CME_CONTABILIZACAO.
            sqlConsulta.Append($"           WHERE NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = {_codigoLancamento} AND CME_CONTABILIZACAO.CD_FILIAL = {_codigoFilial} ");
            sqlConsulta.Append($"            GROUP BY COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0)), ");
            sqlConsulta.Append($"	                  VL_BASE_CBS,");
            sqlConsulta.Append($"	                  VL_CBS,");
            sqlConsulta.Append($"	                  VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  VL_IBS_MUNICIPAL,");
            sqlConsulta.Append($"	                  VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  VL_IMPOSTO_SELETIVO,");
            sqlConsulta.Append($"	                  VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.Append($"	                  VL_IBS_ESTADUAL");            
            // The derived table must be aliased, because the outer SELECT refers to it as
            // PRODUTOS_SERVICOS.
            sqlConsulta.Append($"       ) AS PRODUTOS_SERVICOS ");
            // The final key matches the non-aggregated outer columns. Each row holds one
            // accounting table's goods and service totals together when VL_OUTRAS and VL_FCP_ST
            // agree.
            sqlConsulta.Append(" GROUP BY PRODUTOS_SERVICOS.CD_TABELA_CONTABIL, PRODUTOS_SERVICOS.VL_OUTRAS, PRODUTOS_SERVICOS.VL_FCP_ST ");

            return sqlConsulta.ToString();
        }
    }
}
