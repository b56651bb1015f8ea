/*
 * Builds the origin-side accounting query for one requisition. It returns one row per material for
 * the summed value of its items, then one row per material for its services, each with an account
 * column taken from the material record. The constructor forwards the account side, requisition
 * code, table code and rule to ContabilizacaoValorOrigem, and the override picks the account
 * column and assembles the text. UNION ALL matches columns by position, so both SELECTs list the
 * same columns in the same order and fill every tax, freight and discount column with zero.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOrigemRequisicaoProdutoServico : ContabilizacaoValorOrigem
    {
        public ContabilizacaoValorOrigemRequisicaoProdutoServico(Mivorio.Empresarial.Enumerador.TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Returns the full SQL text: codigoTipoPagamento chooses the account column, and
        /// codigoItem, when positive, restricts the products half to one item.
        /// </summary>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            string conta = "";

            // Debits take CD_CONTA_CTB_APRAZO for payment types 1 and 2 and CD_CONTA_CTB for any
            // other type; credits take CD_CONTA_CONTABIL_DESPESA either way. Example: a debit with
            // type 3 reads CD_CONTA_CTB.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
            {
                conta = _tipoContaContabil == Mivorio.Empresarial.Enumerador.TipoContaContabil.Debito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            }
            else
            {
                conta = _tipoContaContabil == Mivorio.Empresarial.Enumerador.TipoContaContabil.Debito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";
            }

            var sql = new StringBuilder();

            // The column name is spliced into the select list, the join condition and the GROUP
            // BY, so all three must stay in step with the value chosen above.
            sql.Append(string.Format("SELECT MATERIAIS.{0} AS CD_CONTA_CONTABIL, ", conta));
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE, ");
            sql.Append("        0 AS VL_FRETEAP, ");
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
            sql.Append("        0 AS VL_FRETENF, ");
            // In this half the item sum fills both VL_PRODUTOS and VL_TOTAL, while VL_SERVICOS
            // stays zero.
            sql.Append("        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
            sql.Append("        0 AS VL_SERVICOS, ");
            sql.Append("        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sql.Append("        0 AS VL_OUTRAS,");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS,");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO");
            sql.Append("   FROM dbo.TBL_REQUISICAO_ITENS ITENS WITH (NOLOCK) ");
            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // The join drops materials whose chosen account column is null, so their items yield
            // no row at all rather than a row with a null account.
            sql.Append(string.Format("   AND MATERIAIS.{0} IS NOT NULL ", conta));
            sql.AppendLine("   JOIN dbo.TBL_REQUISICAO REQUISICAO WITH (NOLOCK) ");
            sql.AppendLine("   ON REQUISICAO.CD_REQUISICAO = ITENS.CD_REQUISICAO");
            // The nature join text from the base is given the item and requisition aliases, so it
            // is placed after both tables are joined and before WHERE.
            sql.Append(ObterSqlJoinNaturezaEstoque("ITENS", "REQUISICAO"));

            sql.Append(string.Format(" WHERE ITENS.CD_REQUISICAO = {0} ", _codigoLancamento));

            // Zero, the default, keeps every item; the services half below has no such filter and
            // always takes all services of the requisition.
            if (codigoItem > 0)
            {
                sql.Append(string.Format(" AND ITENS.CD_ITEM = {0} ", codigoItem));
            }

            // Grouping by material and account gives one row per material; for example, two items
            // of one material worth 100 and 50 give VL_PRODUTOS and VL_TOTAL of 150.
            sql.Append("  GROUP BY MATERIAIS.CD_MATERIAL, ");
            sql.Append(string.Format("       MATERIAIS.{0} ", conta));
            // UNION ALL keeps both halves, so a product row and a service row with the same
            // account stay separate rows.
            sql.Append("  UNION ALL ");
            sql.Append(string.Format("SELECT MATERIAIS.{0} AS CD_CONTA_CONTABIL, ", conta));
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE,");
            sql.Append("        0 AS VL_FRETEAP, ");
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
            sql.Append("        0 AS VL_FRETENF, ");
            sql.Append("        0 AS VL_PRODUTOS, ");
            // Services mirror the products half: their sum fills VL_SERVICOS and VL_TOTAL, and
            // VL_PRODUTOS is zero.
            sql.Append("        SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ");
            sql.Append("        SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
            sql.Append("        0 AS VL_OUTRAS,");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS,");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO");
            sql.Append("   FROM dbo.TBL_REQUISICAO_SERVICOS SERVICOS WITH (NOLOCK) ");
            sql.Append("   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            // A service is matched to the materials table by its CD_SERVICO, so its account comes
            // from the material record with that code, and a null account drops it as above.
            sql.Append("     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ");
            sql.Append(string.Format("   AND MATERIAIS.{0} IS NOT NULL ", conta));
            sql.AppendLine("   JOIN dbo.TBL_REQUISICAO REQUISICAO WITH (NOLOCK) ");
            sql.AppendLine("   ON REQUISICAO.CD_REQUISICAO = SERVICOS.CD_REQUISICAO");
            sql.Append(ObterSqlJoinNaturezaEstoque("SERVICOS", "REQUISICAO"));
            sql.Append(string.Format(" WHERE SERVICOS.CD_REQUISICAO = {0} ", _codigoLancamento));
            sql.Append("  GROUP BY MATERIAIS.CD_MATERIAL, ");
            sql.Append(string.Format("       MATERIAIS.{0} ", conta));

            return sql.ToString();
        }
    }
}
