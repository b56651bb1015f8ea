/*
 * Builds the origin-side accounting query for one requisition, with accounts taken from the
 * material subgroup rather than the material. It returns one row per subgroup for the summed item
 * values and, after UNION ALL, one row per subgroup for the summed service values. The constructor
 * only forwards its arguments to ContabilizacaoValorOrigem. UNION ALL pairs columns by position,
 * so both SELECTs list the same columns in the same order; that order differs from the
 * material-based requisition query, with VL_FRETENF after VL_TOTAL and VL_OUTRAS last.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOrigemRequisicaoSubgrupo : ContabilizacaoValorOrigem
    {
        public ContabilizacaoValorOrigemRequisicaoSubgrupo(Mivorio.Empresarial.Enumerador.TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Returns the SQL text: codigoTipoPagamento chooses the subgroup account column, and
        /// codigoItem is always written into the products filter.
        /// </summary>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            string conta = "";

            // Same choice as in the material-based query: debits read CD_CONTA_CTB_APRAZO for
            // payment types 1 and 2 and CD_CONTA_CTB otherwise, while credits always read
            // CD_CONTA_CONTABIL_DESPESA. For example, type 2 with a credit reads the expense
            // column.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
            {
                conta = _tipoContaContabil == Mivorio.Empresarial.Enumerador.TipoContaContabil.Debito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            }
            else
            {
                conta = _tipoContaContabil == Mivorio.Empresarial.Enumerador.TipoContaContabil.Debito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";
            }

            var sql = new StringBuilder();

            // The column name goes into the select list, the subgroup join and the GROUP BY of
            // both halves, so every use reads the same subgroup column.
            sql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", conta));
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE, ");
            sql.Append("        0 AS VL_FRETEAP, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_FRETE_FOB, ");
            sql.Append("        0 AS VL_SEGURO, ");
            sql.Append("        0 AS VL_DESCONTO_RATEADO, ");
            sql.Append("        0 AS VL_DESCONTO_ITEM, ");
            sql.Append("        0 AS VL_COFINS, ");
            sql.Append("        0 AS VL_CSLL, ");
            sql.Append("        0 AS VL_INSS, ");
            sql.Append("        0 AS VL_IOF,");
            sql.Append("        0 AS VL_IRRF, ");
            sql.Append("        0 AS VL_ISS, ");
            sql.Append("        0 AS VL_PIS, ");
            sql.Append("        0 AS VL_II, ");
            sql.Append("        0 AS VL_COFINS_RETIDO, ");
            sql.Append("        0 AS VL_CSLL_RETIDO, ");
            sql.Append("        0 AS VL_INSS_RETIDO, ");
            sql.Append("        0 AS VL_IRRF_RETIDO, ");
            sql.Append("        0 AS VL_ISS_RETIDO, ");
            sql.Append("        0 AS VL_PIS_RETIDO, ");
            // Products fill VL_PRODUTOS and VL_TOTAL with the same sum and leave VL_SERVICOS at
            // zero.
            sql.Append("        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
            sql.Append("        0 AS VL_SERVICOS, ");
            sql.Append("        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sql.Append("        0 AS VL_FRETENF, ");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS, ");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO, ");
            sql.Append("        0 AS VL_OUTRAS");
            sql.Append("   FROM dbo.TBL_REQUISICAO_ITENS ITENS WITH (NOLOCK) ");
            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // Each material is joined to its subgroup, so materials with no matching subgroup drop
            // out. The null check on the subgroup's account column also drops items whose subgroup
            // has no account.
            sql.Append("   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ");
            sql.Append("     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            sql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", conta));
            sql.AppendLine("   JOIN dbo.TBL_REQUISICAO REQUISICAO WITH (NOLOCK) ");
            sql.AppendLine("   ON REQUISICAO.CD_REQUISICAO = ITENS.CD_REQUISICAO");
            // The nature join text is given the MATERIAIS alias here, not the item alias, and is
            // placed after the requisition join and before WHERE.
            sql.Append(ObterSqlJoinNaturezaEstoque("MATERIAIS", "REQUISICAO"));
            sql.Append(string.Format(" WHERE ITENS.CD_REQUISICAO = {0} ", _codigoLancamento));
            // The item filter is added even when codigoItem is 0, which gives CD_ITEM = 0, so the
            // products half returns only the item whose code was passed.
            sql.Append(string.Format("   AND ITENS.CD_ITEM = {0} ", codigoItem));
            // Grouping by subgroup sums items of different materials together; for example, two
            // items worth 100 and 40 whose materials share a subgroup give one row with VL_TOTAL
            // 140.
            sql.Append("  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sql.Append(string.Format("       SUBGRUPO.{0} ", conta));
            // UNION ALL keeps a product row and a service row for the same subgroup as separate
            // rows rather than merging them.
            sql.Append("  UNION ALL ");
            sql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", conta));
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE,");
            sql.Append("        0 AS VL_FRETEAP, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_FRETE_FOB, ");
            sql.Append("        0 AS VL_SEGURO, ");
            sql.Append("        0 AS VL_DESCONTO_RATEADO, ");
            sql.Append("        0 AS VL_DESCONTO_ITEM, ");
            sql.Append("        0 AS VL_COFINS, ");
            sql.Append("        0 AS VL_CSLL, ");
            sql.Append("        0 AS VL_INSS, ");
            sql.Append("        0 AS VL_IOF,");
            sql.Append("        0 AS VL_IRRF, ");
            sql.Append("        0 AS VL_ISS, ");
            sql.Append("        0 AS VL_PIS, ");
            sql.Append("        0 AS VL_II, ");
            sql.Append("        0 AS VL_COFINS_RETIDO, ");
            sql.Append("        0 AS VL_CSLL_RETIDO, ");
            sql.Append("        0 AS VL_INSS_RETIDO, ");
            sql.Append("        0 AS VL_IRRF_RETIDO, ");
            sql.Append("        0 AS VL_ISS_RETIDO, ");
            sql.Append("        0 AS VL_PIS_RETIDO, ");
            sql.Append("        0 AS VL_PRODUTOS, ");
            // Services fill VL_SERVICOS and VL_TOTAL with their sum while VL_PRODUTOS is zero,
            // mirroring the products half.
            sql.Append("        SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ");
            sql.Append("        SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
            sql.Append("        0 AS VL_FRETENF, ");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS, ");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO, ");
            sql.Append("        0 AS VL_OUTRAS");
            sql.Append("   FROM dbo.TBL_REQUISICAO_SERVICOS SERVICOS WITH (NOLOCK) ");
            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ");
            // A service reaches its subgroup through the material record whose CD_MATERIAL equals
            // its CD_SERVICO, and the same null check on the subgroup account applies.
            sql.Append("   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ");
            sql.Append("     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            sql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", conta));
            sql.AppendLine("   JOIN dbo.TBL_REQUISICAO REQUISICAO WITH (NOLOCK) ");
            sql.AppendLine("   ON REQUISICAO.CD_REQUISICAO = SERVICOS.CD_REQUISICAO");
            sql.Append(ObterSqlJoinNaturezaEstoque("MATERIAIS", "REQUISICAO"));
            // This half has no item filter, so every service of the requisition is summed
            // regardless of codigoItem.
            sql.Append(string.Format(" WHERE SERVICOS.CD_REQUISICAO = {0} ", _codigoLancamento));
            sql.Append("  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sql.Append(string.Format("       SUBGRUPO.{0} ", conta));

            return sql.ToString();
        }
    }
}
