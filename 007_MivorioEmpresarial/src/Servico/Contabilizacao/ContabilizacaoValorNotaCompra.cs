/*
 * Builds the SQL text that reads one purchase invoice's values for accounting. The result is a
 * single row that mixes amounts taken from the invoice header with totals summed from the
 * invoice's items. The class keeps no state of its own: the constructor hands its four arguments
 * to ContabilizacaoValor unchanged, and ObterSqlLancamento returns the query string without
 * running it. Item rows reach the result through inner joins to the item and material tables, so
 * the product, service and tax sums depend on each item having a material row.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorNotaCompra : ContabilizacaoValor
    {
        /// <summary>
        /// Passes every argument straight to the base constructor; nothing is checked or stored
        /// here.
        /// </summary>
        public ContabilizacaoValorNotaCompra(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        /// <summary>
        /// The header table is filtered to one CD_ENTRADA and every header column is grouped, so
        /// the GROUP BY collapses the joined item rows into at most one row. If the invoice has no
        /// items, or none of its items matches a material, the inner joins leave nothing to group.
        /// The query then returns no row at all, rather than a row of zeros.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT NOTAFISCAL_ENTRADA.CD_TABELA_CONTABIL,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_ICMS_DESONERADO,");
            // Columns this source does not carry are returned as literal 0, so the result still
            // has VL_ADUANEIRO, VL_BASE_II, VL_CSLL, VL_INSS and the like; literals need no GROUP
            // BY entry.
            sb.AppendLine("       0 AS VL_ADUANEIRO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_ICMS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_ICMS_SUBST,");
            sb.AppendLine("       0 AS VL_BASE_II,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_IPI,");
            // A SUM without ISNULL, as here and for ICMS_SUBST, IPI, PIS and CUSTO_OPERACAO,
            // yields NULL when every item value is NULL. The ISNULL-wrapped sums yield 0 in that
            // case.
            sb.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_COFINS) AS VL_COFINS,");
            // An item with no matching RETIDOS row still counts and adds 0 to the withheld totals
            // through ISNULL.
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_COFINS, 0)) AS VL_COFINS_RETIDO,");
            sb.AppendLine("       0 AS VL_CSLL,");
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_CSLL, 0)) AS VL_CSLL_RETIDO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_DESCONTO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_DESCONTO_ITENS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_FRETEAP,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_FRETENF,");
            // VL_FRETENF is returned twice: raw, where it may be NULL, and as VL_FRETE with NULL
            // turned into 0.
            sb.AppendLine("       ISNULL(NOTAFISCAL_ENTRADA.VL_FRETENF, 0) AS VL_FRETE,");
            sb.AppendLine("       0 AS VL_FRETE_FOB,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_ICMS,");
            sb.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST,");
            sb.AppendLine("       0 AS VL_II,");
            sb.AppendLine("       0 AS VL_INSS,");
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_INSS, 0)) AS VL_INSS_RETIDO,");
            sb.AppendLine("       0 AS VL_IOF,");
            sb.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_IPI) AS VL_IPI,");
            sb.AppendLine("       0 AS VL_IRRF,");
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_IRRF, 0)) AS VL_IRRF_RETIDO,");
            sb.AppendLine("       0 AS VL_ISS,");
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_ISSQN, 0)) AS VL_ISS_RETIDO,");
            sb.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_PIS) AS VL_PIS,");
            sb.AppendLine("       SUM(ISNULL(RETIDOS.VL_PIS, 0)) AS VL_PIS_RETIDO,");
            // Items are split by the material's X_SERVICO flag. For items of 100 (flag 0) and 40
            // (flag 1), VL_PRODUTOS is 100, VL_SERVICOS is 40 and VL_PRODUTOS_SERVICOS is 140. An
            // item whose flag is neither 0 nor 1 counts only in the combined total.
            sb.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 0 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_PRODUTOS,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, 0)) AS VL_PRODUTOS_SERVICOS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_SEGURO,");
            sb.AppendLine("       SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL ELSE 0 END) AS VL_SERVICOS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_TOTAL,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_OUTRAS, ");
            sb.AppendLine("       SUM(NOTAFISCAL_ENTRADA_ITENS.VL_CUSTO_OPERACAO) as VL_CUSTO_OPERACAO,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST,0)) AS VL_FCP_ST,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_OUTROS, 0)) AS VL_OUTROS,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_DESPESAS_ACESSORIAS ,0)) AS VL_DESPESAS_ACESSORIAS,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_DESCONTO_ITEM, 0)) AS VL_DESCONTO_ITEM,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.BASE_ICMS_UF_DEST, 0)) AS BASE_ICMS_UF_DEST,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.BASE_FCP_UF_DEST, 0)) AS BASE_FCP_UF_DEST,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_FCP_UF_DEST, 0)) AS VL_FCP_UF_DEST,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_UF_DEST, 0)) AS VL_ICMS_UF_DEST,");
            sb.AppendLine("       SUM(ISNULL(NOTAFISCAL_ENTRADA_ITENS.VL_ICMS_UF_REMET, 0)) AS VL_ICMS_UF_REMET,");
            // The CBS, IBS and IMPOSTO_SELETIVO bases and values come from the invoice header, not
            // from the items, so each must also appear in the GROUP BY list.
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_CBS,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_CBS,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_MUNICIPAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_MUNICIPAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IMPOSTO_SELETIVO,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IMPOSTO_SELETIVO,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_ESTADUAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_ESTADUAL");
            // WITH (NOLOCK) reads these tables without taking shared locks, so the figures can
            // include rows from transactions that are not yet committed.
            sb.AppendLine("  FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTAFISCAL_ENTRADA WITH (NOLOCK)");
            sb.AppendLine("  JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            sb.AppendLine("    ON NOTAFISCAL_ENTRADA.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            sb.AppendLine("  JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK)");
            sb.AppendLine("    ON NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            sb.AppendLine("  LEFT JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO RETIDOS WITH (NOLOCK)");
            sb.AppendLine("    ON NOTAFISCAL_ENTRADA.CD_ENTRADA = RETIDOS.CD_ENTRADA ");
            sb.AppendLine("    AND RETIDOS.CD_ITEM = NOTAFISCAL_ENTRADA_ITENS.CD_ITEM ");
            sb.AppendLine($"WHERE NOTAFISCAL_ENTRADA.CD_ENTRADA = {_codigoLancamento}");
            // SQL Server requires every selected column that is neither aggregated nor a literal
            // to be listed here. A header column added to the SELECT must be added to this list
            // too, or the server rejects the query.
            sb.AppendLine(" GROUP BY NOTAFISCAL_ENTRADA.CD_TABELA_CONTABIL,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_ICMS_DESONERADO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_ICMS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_ICMS_SUBST,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_BASE_IPI,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_DESCONTO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_DESCONTO_ITENS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_FRETEAP,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_FRETENF,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_ICMS,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_SEGURO,");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_TOTAL, ");
            sb.AppendLine("       NOTAFISCAL_ENTRADA.VL_OUTRAS, ");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_CBS,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_CBS,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_MUNICIPAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_MUNICIPAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IMPOSTO_SELETIVO,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IMPOSTO_SELETIVO,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_BASE_IBS_ESTADUAL,");
            sb.AppendLine("	       NOTAFISCAL_ENTRADA.VL_IBS_ESTADUAL");
            return sb.ToString();
        }
    }
}
