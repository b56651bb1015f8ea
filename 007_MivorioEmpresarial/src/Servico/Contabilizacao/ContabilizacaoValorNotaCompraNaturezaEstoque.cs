/*
 * Builds the SQL text that totals the items of one purchase entry into accounting values, with one
 * result row per accounting table code. ObterSqlLancamento overrides the ContabilizacaoValor
 * method. It joins the entry header, its items, their materials, the CME and its per-branch
 * accounting setup, and left-joins retained-tax rows per item. Item amounts are summed. Header
 * amounts such as VL_OUTRAS, VL_FCP_ST and the CBS, IBS and selective-tax columns are returned as
 * stored, so they also appear in the GROUP BY. The constructor only forwards its arguments to the
 * base class.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorNotaCompraNaturezaEstoque : ContabilizacaoValor
    {
        public ContabilizacaoValorNotaCompraNaturezaEstoque(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
            : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        /// <summary>
        /// Returns the query as text and does not run it. Each SELECT column is written on its own
        /// line through AppendLine.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            System.Text.StringBuilder sqlConsulta = new System.Text.StringBuilder();

            // The multiple accounting table wins when it is not NULL; only NULL falls back to the
            // purchases table. A stored 0 is returned as 0.
            sqlConsulta.AppendLine("SELECT IIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NULL, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA) AS CD_TABELA_CONTABIL,");
            // VL_ADUANEIRO, VL_BASE_II, VL_CSLL, VL_FRETE_FOB, VL_II, VL_INSS, VL_IOF, VL_IRRF and
            // VL_ISS are literal 0 here rather than read from a table.
            sqlConsulta.AppendLine("       0 AS VL_ADUANEIRO,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST,");
            sqlConsulta.AppendLine("       0 AS VL_BASE_II,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IPI) AS VL_BASE_IPI,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_COFINS) AS VL_COFINS,");
            sqlConsulta.AppendLine("       0 AS VL_CSLL,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_DESCONTO) AS VL_DESCONTO_RATEADO,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM,");
            // VL_FRETE and VL_FRETENF both sum the item column VL_FRETENF, so the two output
            // columns always hold the same value.
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF) AS VL_FRETE,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF) AS VL_FRETENF,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_FRETEAP) AS VL_FRETEAP,");
            sqlConsulta.AppendLine("       0 AS VL_FRETE_FOB,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_ICMS) AS VL_ICMS,");
            // Only VL_ICMS_SUBST and VL_INSS_RETIDO wrap the SUM in ISNULL. The other plain sums
            // come back NULL when every matching item value is NULL.
            sqlConsulta.AppendLine("       ISNULL(SUM(NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_SUBST), 0) AS VL_ICMS_SUBST,");
            sqlConsulta.AppendLine("       0 AS VL_II,");
            sqlConsulta.AppendLine("       0 AS VL_INSS,");
            sqlConsulta.AppendLine("       0 AS VL_IOF,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_IPI) AS VL_IPI,");
            sqlConsulta.AppendLine("       0 AS VL_IRRF,");
            sqlConsulta.AppendLine("       0 AS VL_ISS,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_PIS) AS VL_PIS,");
            // Retained COFINS, CSLL, IRRF, ISS and PIS count only for service items (X_SERVICO =
            // 1). Items with no retained row give NULL from the LEFT JOIN, and ISNULL turns that
            // into 0.
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN  ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_COFINS, 0) ELSE 0 END) AS VL_COFINS_RETIDO,");
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN  ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_CSLL, 0)   ELSE 0 END) AS VL_CSLL_RETIDO,");
            // Retained INSS is summed for every item, whatever its X_SERVICO value.
            sqlConsulta.AppendLine("       ISNULL(SUM(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_INSS),0) AS VL_INSS_RETIDO,");
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN  ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_IRRF, 0)   ELSE 0 END) AS VL_IRRF_RETIDO,");
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN  ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_ISSQN, 0)  ELSE 0 END) AS VL_ISS_RETIDO,");
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN  ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.VL_PIS, 0)    ELSE 0 END) AS VL_PIS_RETIDO,");
            // A product item of 100 and a service item of 50 give VL_PRODUTOS 100, VL_SERVICOS 50,
            // and VL_PRODUTOS_SERVICOS and VL_TOTAL 150. An item whose X_SERVICO is neither 0 nor
            // 1 counts only in the last two.
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 0 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_PRODUTOS,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL) AS VL_PRODUTOS_SERVICOS,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_SEGURO) AS VL_SEGURO,");
            sqlConsulta.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_SERVICOS,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL) AS VL_TOTAL,");
            sqlConsulta.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_DESPESAS_ACESSORIAS) AS VL_DESPESAS_ACESSORIAS,");
            sqlConsulta.AppendLine("       NOTAFISCAL_ENTRADA.VL_OUTRAS,");
            sqlConsulta.AppendLine("       NOTAFISCAL_ENTRADA.VL_FCP_ST,");
            sqlConsulta.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_CBS,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_CBS,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_MUNICIPAL,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IMPOSTO_SELETIVO,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_ESTADUAL");

            // WITH (NOLOCK) reads without taking shared locks. The inner joins drop any item
            // lacking a material, a CME or a CME accounting row, and such items add nothing to the
            // sums.
            sqlConsulta.AppendLine("  FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTAFISCAL_ENTRADA WITH (NOLOCK)");
            sqlConsulta.AppendLine("  JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            sqlConsulta.AppendLine("    ON NOTAFISCAL_ENTRADA.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            sqlConsulta.AppendLine("  JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK)");
            sqlConsulta.AppendLine("    ON NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL");
            sqlConsulta.AppendLine("  JOIN dbo.TBL_CME CME WITH (NOLOCK)");
            sqlConsulta.AppendLine("    ON NOTAFISCAL_ENTRADA_ITENS.CD_CME = CME.CD_CME");
            sqlConsulta.AppendLine("  JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK)");
            sqlConsulta.AppendLine("    ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");

            //Join com os retidos
            sqlConsulta.AppendLine("  LEFT JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO");
            // Expects at most one retained row per entry and item, because each extra row would
            // repeat that item in every SUM.
            sqlConsulta.AppendLine("    ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            sqlConsulta.AppendLine("  AND TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO.CD_ITEM = NOTAFISCAL_ENTRADA_ITENS.CD_ITEM");

            // The entry code from _codigoLancamento and dw are concatenated straight into the
            // query text.
            sqlConsulta.AppendLine(" WHERE NOTAFISCAL_ENTRADA.CD_ENTRADA = " + _codigoLancamento + " AND CME_CONTABILIZACAO.CD_FILIAL = " + dw);
            // Every non-aggregated column must be listed here. Each row therefore repeats the full
            // header amounts for every accounting table that the entry's items map to.
            sqlConsulta.AppendLine(" GROUP BY CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, ");
            sqlConsulta.AppendLine("          CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, ");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_FCP_ST, ");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_OUTRAS,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_FCP_ST,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_BASE_CBS,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_CBS,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_BASE_IBS_MUNICIPAL,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_IBS_MUNICIPAL,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_BASE_IMPOSTO_SELETIVO,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_IMPOSTO_SELETIVO,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_BASE_IBS_ESTADUAL,");
            sqlConsulta.AppendLine("          NOTAFISCAL_ENTRADA.VL_IBS_ESTADUAL");

            return sqlConsulta.ToString();
        }
    }
}
