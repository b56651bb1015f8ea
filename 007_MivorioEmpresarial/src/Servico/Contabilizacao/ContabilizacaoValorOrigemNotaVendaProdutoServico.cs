/*
 * Builds the SQL that totals a sales invoice's values per material account, for one side of the
 * accounting entry, covering goods and services in one result. ObterSqlLancamentoOrigem chooses
 * the material account column from the entry side and the payment type. It then joins two SELECTs
 * with UNION ALL: the first sums the invoice's item lines and the second its service lines. Both
 * filter by _codigoLancamento and join to materials that have an account in the chosen column.
 * Both also add the stock-nature join text from ObterSqlJoinNaturezaEstoque, given the line table
 * and the invoice header.
 */
using Mivorio.Empresarial.Enumerador;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Classe responsável por fazer o select para lançamento do crédito de saída de venda de itens de estoque ou serviços
    /// </summary>
    internal sealed class ContabilizacaoValorOrigemNotaVendaProdutoServico : ContabilizacaoValorOrigem
    {

        public ContabilizacaoValorOrigemNotaVendaProdutoServico(TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Usado para obter o SQL para pegar o débito e quantidade dos valores de origem
        /// </summary>
        /// <returns>String SQL de débido, crédido e hitórico</returns>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            string nomeCampo = "";

            // As in the subgroup query of the sale: types 1 and 2 take the deferred-payment column
            // on the credit side, and the debit side always takes the expense account.
            if (codigoTipoPagamento == (int)TiposPagamentoNfeSaida.Prazo || codigoTipoPagamento == (int)TiposPagamentoNfeSaida.PrazoFaturado)
            {
                nomeCampo = _tipoContaContabil == TipoContaContabil.Credito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";

            }
            else
            {
                // Any payment type other than Prazo and PrazoFaturado puts the credit side on
                // CD_CONTA_CTB.
                nomeCampo = _tipoContaContabil == TipoContaContabil.Credito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            }

            var sql = new StringBuilder();
            // Item lines are all reported as products: VL_PRODUTOS repeats VL_TOTAL and
            // VL_SERVICOS is zero, whatever the material's X_SERVICO flag.
            sql.AppendLine($"SELECT MATERIAIS.{nomeCampo} AS CD_CONTA_CONTABIL, ");
            sql.AppendLine("        0 AS VL_ADUANEIRO,");
            sql.AppendLine("        SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sql.AppendLine("        SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            // VL_BASE_II, VL_II and the discount columns are unqualified. They resolve only while
            // exactly one joined table has a column of that name, so adding such a column
            // elsewhere makes SQL Server reject them as ambiguous.
            sql.AppendLine("        SUM(VL_BASE_II) AS VL_BASE_II, ");
            sql.AppendLine("        SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            sql.AppendLine("        SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
            sql.AppendLine("        SUM(ITENS.VL_ICMS_DESONERADO) AS VL_ICMS_DESONERADO, ");
            sql.AppendLine("        SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            sql.AppendLine("        SUM(ITENS.VL_IPI) AS VL_IPI, ");
            sql.AppendLine("        SUM(ITENS.VL_FRETE) AS VL_FRETE, ");
            // On sales the freight comes from VL_FRETE and VL_FRETE_FOB, while VL_FRETEAP and
            // VL_FRETENF stay zero.
            sql.AppendLine("        0 AS VL_FRETEAP, ");
            sql.AppendLine("        SUM(ITENS.VL_FRETE_FOB) AS VL_FRETE_FOB, ");
            sql.AppendLine("        SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
            sql.AppendLine("        0 AS VL_FRETENF, ");
            sql.AppendLine("        SUM(VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sql.AppendLine("        SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sql.AppendLine("        SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
            sql.AppendLine("        0 AS VL_CSLL, ");
            sql.AppendLine("        0 AS VL_INSS, ");
            sql.AppendLine("        0 AS VL_IRRF, ");
            sql.AppendLine("        0 AS VL_ISS, ");
            sql.AppendLine("        0 AS VL_IOF,");
            sql.AppendLine("        SUM(ITENS.VL_PIS) AS VL_PIS, ");
            sql.AppendLine("        SUM(VL_II) AS VL_II, ");
            sql.AppendLine("        0 AS VL_COFINS_RETIDO, ");
            sql.AppendLine("        0 AS VL_CSLL_RETIDO, ");
            sql.AppendLine("        0 AS VL_INSS_RETIDO, ");
            sql.AppendLine("        0 AS VL_IRRF_RETIDO, ");
            sql.AppendLine("        0 AS VL_ISS_RETIDO, ");
            sql.AppendLine("        0 AS VL_PIS_RETIDO, ");
            sql.AppendLine("        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
            sql.AppendLine("        0 AS VL_SERVICOS, ");
            sql.AppendLine("        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sql.AppendLine("        SUM(ITENS.VL_FCP_ICMS) AS VL_FCP_ICMS, ");
            sql.AppendLine("        SUM(ITENS.VL_FCP_ST) AS VL_FCP_ST, ");
            sql.AppendLine("        0 AS VL_DESPESAS_ACESSORIAS, ");
            sql.AppendLine("        SUM(ITENS.VL_ISENTAS_ICMS) AS VL_ISENTAS_ICMS, ");
            // Average cost is weighted by each line's quantity, e.g. 12.50 × 4 gives 50. ISNULL
            // turns a group whose lines all lack cost or quantity into 0 instead of NULL.
            sql.AppendLine("        ISNULL(SUM(ITENS.VL_CUSTO_MEDIO  * ITENS.NR_QUANTIDADE), 0) AS VL_CUSTO_MEDIO, ");
            // VL_OUTRAS is each item's own share, so a material adds only the value of its item
            // lines, as in the subgroup query.
            sql.AppendLine("        SUM(ITENS.VL_OUTRAS) AS VL_OUTRAS");
            sql.AppendLine("   FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS ITENS WITH (NOLOCK) ");
            // The invoice header is joined without an alias, so its full table name is what
            // ObterSqlJoinNaturezaEstoque receives as the header name.
            sql.AppendLine("   INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = ITENS.CD_LANCAMENTO");
            sql.AppendLine("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.AppendLine("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // Lines whose material has no account in the chosen column are dropped.
            sql.AppendLine($"   AND MATERIAIS.{nomeCampo} IS NOT NULL ");
            sql.AppendLine(ObterSqlJoinNaturezaEstoque("ITENS", "TBL_NOTAS_FATURAMENTO"));
            sql.AppendLine($" WHERE ITENS.CD_LANCAMENTO = {_codigoLancamento} ");
            // Produces one row per material and account. For example, two lines of the same
            // material at 80 and 20 give one row with VL_TOTAL 100.
            sql.AppendLine("  GROUP BY MATERIAIS.CD_MATERIAL, ");
            sql.AppendLine($"       MATERIAIS.{nomeCampo} ");

            // UNION ALL pairs columns by position, so both select lists must keep the same count
            // and order, with names taken from the first list. UNION ALL also keeps duplicates, so
            // a material present both as an item and as a service yields two rows for the same
            // account.
            sql.AppendLine("  UNION ALL ");

            // Service lines carry service and withheld taxes (CSLL, INSS, IRRF, ISS and the
            // retained amounts) but no ICMS, IPI, freight or insurance, which are zero here.
            sql.AppendLine($"SELECT MATERIAIS.{nomeCampo} AS CD_CONTA_CONTABIL, ");
            sql.AppendLine("        0 AS VL_ADUANEIRO,");
            sql.AppendLine("        0 AS VL_BASE_ICMS, ");
            sql.AppendLine("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.AppendLine("        0 AS VL_BASE_II, ");
            sql.AppendLine("        0 AS VL_BASE_IPI, ");
            sql.AppendLine("        0 AS VL_ICMS, ");
            sql.AppendLine("        0 AS VL_ICMS_DESONERADO, ");
            sql.AppendLine("        0 AS VL_ICMS_SUBST, ");
            sql.AppendLine("        0 AS VL_IPI, ");
            sql.AppendLine("        0 AS VL_FRETE,");
            sql.AppendLine("        0 AS VL_FRETEAP, ");
            sql.AppendLine("        0 AS VL_FRETE_FOB, ");
            sql.AppendLine("        0 AS VL_SEGURO, ");
            sql.AppendLine("        0 AS VL_FRETENF, ");
            sql.AppendLine("        SUM(VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sql.AppendLine("        SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sql.AppendLine("        SUM(SERVICOS.VL_COFINS) AS VL_COFINS, ");
            sql.AppendLine("        SUM(SERVICOS.VL_CSLL) AS VL_CSLL, ");
            sql.AppendLine("        SUM(SERVICOS.VL_INSS) AS VL_INSS, ");
            sql.AppendLine("        SUM(SERVICOS.VL_IRRF) AS VL_IRRF, ");
            sql.AppendLine("        SUM(SERVICOS.VL_ISS) AS VL_ISS, ");
            sql.AppendLine("        0 AS VL_IOF,");
            sql.AppendLine("        SUM(SERVICOS.VL_PIS) AS VL_PIS, ");
            sql.AppendLine("        0 AS VL_II, ");
            sql.AppendLine("        SUM(VL_COFINS_RETIDO) AS VL_COFINS_RETIDO, ");
            sql.AppendLine("        SUM(VL_CSLL_RETIDO) AS VL_CSLL_RETIDO, ");
            sql.AppendLine("        SUM(VL_INSS_RETIDO) AS VL_INSS_RETIDO, ");
            sql.AppendLine("        SUM(SERVICOS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
            sql.AppendLine("        SUM(VL_ISS_RETIDO) AS VL_ISS_RETIDO, ");
            sql.AppendLine("        SUM(VL_PIS_RETIDO) AS VL_PIS_RETIDO, ");
            sql.AppendLine("        0 AS VL_PRODUTOS, ");
            // Service totals go to VL_SERVICOS and VL_TOTAL, with VL_PRODUTOS zero.
            sql.AppendLine("        SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ");
            sql.AppendLine("        SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
            sql.AppendLine("        0 AS VL_FCP_ICMS, ");
            sql.AppendLine("        0 AS VL_FCP_ST, ");
            sql.AppendLine("        0 AS VL_DESPESAS_ACESSORIAS, ");
            sql.AppendLine("        0 AS VL_ISENTAS_ICMS, ");
            sql.AppendLine("        0 AS VL_CUSTO_MEDIO, ");
            sql.AppendLine("        0 AS VL_OUTRAS");
            // Reads the service lines with the same header join and account filter as the item
            // select.
            sql.AppendLine("   FROM dbo.TBL_NOTAS_FATURAMENTO_SERVICOS SERVICOS WITH (NOLOCK) ");
            sql.AppendLine("   INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO");
            sql.AppendLine("   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            // Services are rows of the materials table, matched by CD_SERVICO, so they take their
            // account from the same column as goods.
            sql.AppendLine("     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ");
            sql.AppendLine($"   AND MATERIAIS.{nomeCampo} IS NOT NULL ");
            sql.AppendLine(ObterSqlJoinNaturezaEstoque("SERVICOS", "TBL_NOTAS_FATURAMENTO"));
            sql.AppendLine($" WHERE SERVICOS.CD_LANCAMENTO = {_codigoLancamento} ");
            // Groups per material and account as the item select does, so each side of the union
            // has at most one row per material.
            sql.AppendLine("  GROUP BY MATERIAIS.CD_MATERIAL, ");
            sql.AppendLine($"       MATERIAIS.{nomeCampo} ");

            return sql.ToString();
        }
    }
}
