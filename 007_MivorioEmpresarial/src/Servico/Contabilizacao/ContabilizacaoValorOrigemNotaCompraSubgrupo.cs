/*
 * Builds the SQL that totals a purchase entry note's item values per material subgroup, for one
 * side of the accounting entry. The account is taken from the subgroup table instead of the
 * material. ObterSqlLancamentoOrigem chooses the subgroup account column from the entry side and
 * the payment type. It joins items, materials, subgroups, the note header and the stock-nature
 * join text, and keeps only rows whose effective accounting table equals _codigoTabelaContabil.
 * Each result row carries that table code beside the account and the summed values.
 */
using Mivorio.Empresarial.Enumerador;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Classe responsável por fazer o select para lançamento do débito de entrada de compras de itens de ESTOQUE ou despesas de subgrupos     
    /// </summary>
    internal sealed class ContabilizacaoValorOrigemNotaCompraSubgrupo : ContabilizacaoValorOrigem
    {

        public ContabilizacaoValorOrigemNotaCompraSubgrupo(TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Usado para obter o SQL para pegar o débito e quantidade dos valores de origem
        /// </summary>
        /// <returns>String SQL de débido, crédido e hitórico</returns>

        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            string nomeCampo = "";

            // Payment types 1 and 2 send the debit side to CD_CONTA_CTB_APRAZO and other types to
            // CD_CONTA_CTB. The credit side reads CD_CONTA_CONTABIL_DEBITO from the subgroup in
            // every case.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
            {
                nomeCampo = _tipoContaContabil == TipoContaContabil.Debito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DEBITO";

            }
            else
            {
                nomeCampo = _tipoContaContabil == TipoContaContabil.Debito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DEBITO";

            }

            var sql = new StringBuilder();
            // The effective table is the multiple table when CME_CONTABILIZACAO has one, and
            // otherwise its purchases table. For example, MULTIPLA null with COMPRAS 7 gives 7,
            // while MULTIPLA 9 gives 9. The same IIF is repeated in the WHERE clause, and its two
            // inputs appear in the GROUP BY.
            sql.AppendLine("SELECT IIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NULL, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA) AS CD_TABELA_CONTABIL,");
            sql.AppendLine($"       SUBGRUPO.{nomeCampo} AS CD_CONTA_CONTABIL, ");
            sql.AppendLine("        0 AS VL_ADUANEIRO,");
            sql.AppendLine("        SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sql.AppendLine("        SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            sql.AppendLine("        0 AS VL_BASE_II, ");
            sql.AppendLine("        SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            sql.AppendLine("        SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
            // Values this query does not take from the items are constant zeros. VL_FRETE is zero
            // here, and the invoice freight comes out only as VL_FRETENF; FCP, accessory expenses
            // and ICMS-exempt values are also zero.
            sql.AppendLine("        0 AS VL_ICMS_DESONERADO, ");
            sql.AppendLine("        SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            sql.AppendLine("        SUM(ITENS.VL_IPI) AS VL_IPI, ");
            sql.AppendLine("        0 AS VL_FRETE, ");
            sql.AppendLine("        SUM(ITENS.VL_FRETEAP) AS VL_FRETEAP, ");
            sql.AppendLine("        0 AS VL_FRETE_FOB, ");
            sql.AppendLine("        SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
            sql.AppendLine("        SUM(ITENS.VL_DESCONTO) AS VL_DESCONTO_RATEADO, ");
            sql.AppendLine("        SUM(ITENS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sql.AppendLine("        SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
            sql.AppendLine("        0 AS VL_CSLL, ");
            sql.AppendLine("        0 AS VL_INSS, ");
            sql.AppendLine("        0 AS VL_IRRF, ");
            sql.AppendLine("        0 AS VL_ISS, ");
            sql.AppendLine("        0 AS VL_IOF,");
            sql.AppendLine("        SUM(ITENS.VL_PIS) AS VL_PIS, ");
            sql.AppendLine("        0 AS VL_II, ");
            sql.AppendLine("        0 AS VL_COFINS_RETIDO, ");
            sql.AppendLine("        0 AS VL_CSLL_RETIDO, ");
            sql.AppendLine("        0 AS VL_INSS_RETIDO, ");
            sql.AppendLine("        0 AS VL_IRRF_RETIDO, ");
            sql.AppendLine("        0 AS VL_ISS_RETIDO, ");
            sql.AppendLine("        0 AS VL_PIS_RETIDO, ");
            // X_SERVICO 0 counts an item as a product and 1 as a service. A subgroup can hold both
            // kinds, so one row may carry values in both columns, while VL_TOTAL sums all its
            // items.
            sql.AppendLine("        SUM(CASE WHEN MATERIAIS.X_SERVICO = 0 THEN ITENS.VL_TOTAL ELSE 0 END) AS VL_PRODUTOS,");
            sql.AppendLine("        SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN ITENS.VL_TOTAL ELSE 0 END) AS VL_SERVICOS,");
            sql.AppendLine("        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sql.AppendLine("        SUM(ITENS.VL_FRETENF) as VL_FRETENF, ");
            sql.AppendLine("        0 AS VL_FCP_ICMS, ");
            sql.AppendLine("        0 AS VL_FCP_ST, ");
            sql.AppendLine("        0 AS VL_DESPESAS_ACESSORIAS, ");
            sql.AppendLine("        0 AS VL_ISENTAS_ICMS, ");
            sql.AppendLine("        0 AS VL_CUSTO_MEDIO, ");
            sql.AppendLine("        SUM(ITENS.VL_OUTROS) AS VL_OUTRAS");
            sql.AppendLine("   FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ITENS WITH (NOLOCK) ");
            sql.AppendLine("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.AppendLine("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            sql.AppendLine("   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ");
            sql.AppendLine("     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            // Materials whose subgroup has no account in the chosen column drop out of the join.
            sql.AppendLine($"   AND SUBGRUPO.{nomeCampo} IS NOT NULL ");
            sql.AppendLine("   JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTA WITH (NOLOCK) ");
            sql.AppendLine("   ON NOTA.CD_ENTRADA = ITENS.CD_ENTRADA ");
            // AppendLine ends each fragment with a line break, so the join text from
            // ObterSqlJoinNaturezaEstoque starts on its own line. That text must supply the
            // CME_CONTABILIZACAO alias used in the select list and the filter.
            sql.AppendLine(ObterSqlJoinNaturezaEstoque("ITENS", "NOTA"));
            // _codigoTabelaContabil is written straight into the comparison, so this query needs
            // it to have a value. Rows whose effective table differs are excluded before grouping.
            sql.AppendLine($" WHERE ITENS.CD_ENTRADA = {_codigoLancamento} AND IIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NULL, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA) = {_codigoTabelaContabil} ");

            // The two table columns are grouped as well because the IIF in the select list uses
            // them outside an aggregate. For example, two materials of one subgroup with totals
            // 100 and 50 under the same tables give one row with VL_TOTAL 150.
            sql.AppendLine("  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sql.AppendLine($"       SUBGRUPO.{nomeCampo}, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA ");

            return sql.ToString();
        }
    }
}
