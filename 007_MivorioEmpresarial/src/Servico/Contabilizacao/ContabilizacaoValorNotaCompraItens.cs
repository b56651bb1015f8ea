/*
 * Builds the SQL text that reads a purchase invoice's values item by item for accounting, so each
 * result row carries item amounts instead of invoice totals. ObterSqlLancamento only returns the
 * string, and the constructor forwards its four arguments to ContabilizacaoValor unchanged. Two
 * columns, VL_DESCONTO_ITENS and VL_OUTRAS, still come from the invoice header and repeat on every
 * item row.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorNotaCompraItens : ContabilizacaoValor
    {
        public ContabilizacaoValorNotaCompraItens(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, 
            int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        /// <summary>
        /// Rows are grouped by the item's accounting table and its item-level values, not by item
        /// code. Each output row therefore covers the items that share the same value in every
        /// grouped column; when those values differ, that is one row per item. Columns such as
        /// VL_PRODUTOS and the CBS and IBS amounts are summed over the items in a group. An invoice
        /// with no item matching a material returns no rows.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT NOTAFISCAL_ENTRADA_ITENS.CD_TABELA_CONTABIL,");
            sb.AppendLine("  0 AS VL_ADUANEIRO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS_SUBST,");
            sb.AppendLine("  0 AS VL_BASE_II,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IPI,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_COFINS,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_COFINS, 0)) AS VL_COFINS_RETIDO,");
            sb.AppendLine("  0 AS VL_CSLL,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_CSLL, 0)) AS VL_CSLL_RETIDO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_DESCONTO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA.VL_DESCONTO_ITENS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FRETEAP,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF,");
            // Unlike the invoice-level query, VL_FRETE here is the item's VL_FRETENF without
            // ISNULL, so it is NULL whenever that field is.
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF AS VL_FRETE,");
            sb.AppendLine("  0 AS VL_FRETE_FOB,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_ICMS,");
            // Substitution tax here includes FCP: an item with VL_ICMS_SUBST 30 and VL_FCP_ST 5
            // reports 35. There is no ISNULL, so a NULL in either column makes the sum NULL.
            // VL_FCP_ST is also returned summed on its own below.
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_SUBST + NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST AS VL_ICMS_SUBST,");
            sb.AppendLine("  0 AS VL_II,");
            sb.AppendLine("  0 AS VL_INSS,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_INSS, 0)) AS VL_INSS_RETIDO,");
            sb.AppendLine("  0 AS VL_IOF,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_IPI,");
            sb.AppendLine("  0 AS VL_IRRF,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_IRRF, 0)) AS VL_IRRF_RETIDO,");
            sb.AppendLine("  0 AS VL_ISS,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_ISSQN, 0)) AS VL_ISS_RETIDO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_PIS,");
            sb.AppendLine("  SUM(ISNULL(RETIDOS.VL_PIS, 0)) AS VL_PIS_RETIDO,");
            sb.AppendLine("  SUM(CASE WHEN MATERIAIS.X_SERVICO = 0 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_PRODUTOS,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, 0)) AS VL_PRODUTOS_SERVICOS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_SEGURO,");
            sb.AppendLine("  SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_SERVICOS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA.VL_OUTRAS, ");
            sb.AppendLine("  SUM(NOTAFISCAL_ENTRADA_ITENS.VL_CUSTO_OPERACAO) as VL_CUSTO_OPERACAO,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST,0)) AS VL_FCP_ST,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_DESPESAS_ACESSORIAS ,0)) AS VL_DESPESAS_ACESSORIAS,");
            // The CBS, IBS and IMPOSTO_SELETIVO columns are summed from the items with NULL
            // counted as 0, whereas the invoice-level query reads them from the header.
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_CBS, 0)) AS VL_BASE_CBS,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_CBS, 0)) AS VL_CBS,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IBS_MUNICIPAL, 0)) AS VL_BASE_IBS_MUNICIPAL,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_IBS_MUNICIPAL, 0)) AS VL_IBS_MUNICIPAL,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IMPOSTO_SELETIVO, 0)) AS VL_BASE_IMPOSTO_SELETIVO,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_IMPOSTO_SELETIVO, 0)) AS VL_IMPOSTO_SELETIVO,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IBS_ESTADUAL, 0)) AS VL_BASE_IBS_ESTADUAL,");
            sb.AppendLine("  SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_IBS_ESTADUAL, 0)) AS VL_IBS_ESTADUAL");
            // The result has no VL_ICMS_DESONERADO, VL_OUTROS, VL_DESCONTO_ITEM or UF_DEST
            // columns, which the invoice-level query does return.
            sb.AppendLine("  FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTAFISCAL_ENTRADA WITH (NOLOCK)");
            sb.AppendLine("  JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            sb.AppendLine("  ON NOTAFISCAL_ENTRADA.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            sb.AppendLine("  JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK)");
            sb.AppendLine("  ON NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // Withheld rows are summed per item before the join, so each item meets only its
            // own withheld amounts, once.
            sb.AppendLine("  LEFT JOIN (SELECT CD_ENTRADA, CD_ITEM, SUM(ISNULL(VL_COFINS, 0)) AS VL_COFINS, SUM(ISNULL(VL_CSLL, 0)) AS VL_CSLL, SUM(ISNULL(VL_INSS, 0)) AS VL_INSS,");
            sb.AppendLine("    SUM(ISNULL(VL_IRRF, 0)) AS VL_IRRF, SUM(ISNULL(VL_ISSQN, 0)) AS VL_ISSQN, SUM(ISNULL(VL_PIS, 0)) AS VL_PIS");
            sb.AppendLine("    FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO WITH (NOLOCK) GROUP BY CD_ENTRADA, CD_ITEM) RETIDOS");
            sb.AppendLine("  ON NOTAFISCAL_ENTRADA.CD_ENTRADA = RETIDOS.CD_ENTRADA ");
            sb.AppendLine("  AND RETIDOS.CD_ITEM = NOTAFISCAL_ENTRADA_ITENS.CD_ITEM ");
            // Only the header is filtered by _codigoLancamento; the items and withheld rows are
            // limited to that invoice through the join conditions.
            sb.AppendLine($" WHERE NOTAFISCAL_ENTRADA.CD_ENTRADA = {_codigoLancamento}");
            // Every column selected without an aggregate must stay in this list. VL_ICMS_SUBST and
            // VL_FCP_ST both appear because the expression at the top of the SELECT uses them.
            sb.AppendLine("  GROUP BY NOTAFISCAL_ENTRADA_ITENS.CD_TABELA_CONTABIL,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_ICMS_SUBST,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_BASE_IPI,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_COFINS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_DESCONTO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA.VL_DESCONTO_ITENS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FRETEAP,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_ICMS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_SUBST,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_IPI,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_PIS,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_SEGURO,");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, ");
            sb.AppendLine("  NOTAFISCAL_ENTRADA.VL_OUTRAS, ");
            sb.AppendLine("  NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST");
            return sb.ToString();
        }
    }
}
