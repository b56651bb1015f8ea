/*
 * Builds, without running it, a T-SQL query that totals one sales invoice's values per material
 * subgroup and ledger account. The method picks which subgroup account column to read from the
 * payment type and the account side. It then splices that column name, and the launch code held by
 * the base class, into two aggregate SELECTs joined by UNION ALL: one over product items and one
 * over service lines. Both branches return the same column list, so the caller gets one result set
 * in which each row carries a ledger account and its value columns, with zeros where a branch has
 * no such value.
 */
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Factory para o valor origem de Nota de Venda com a
    /// conta contábil do Subgrupo de materiais
    /// </summary>
    internal sealed class ContabilizacaoValorOrigemNotaVendaSubgrupo :
        ContabilizacaoValorOrigem
    {
        /// <summary>
        /// Construtor com 4 parâmetros
        /// </summary>
        /// <param name="tipoContaContabil">Tipo de conta contábil</param>
        /// <param name="codigoLancamento">Códido do lançamento</param>
        /// <param name="codigoTabelaContabil">Código da tabela contábil</param>
        /// <param name="contabilizacaoRegra">Regra contábil</param>
        public ContabilizacaoValorOrigemNotaVendaSubgrupo(
            TipoContaContabil tipoContaContabil,
            int codigoLancamento, int? codigoTabelaContabil,
            ContabilizacaoRegra contabilizacaoRegra) :
            base(tipoContaContabil,
                codigoLancamento, codigoTabelaContabil,
                contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Obtém o SQL que será utilizado em ObterLancamentoOrigem
        /// </summary>
        /// <param name="codigoItem">Código do Item, usado para 
        /// filtrar os valores na query</param>
        /// <param name="codigoTipoPagamento">Código do tipo
        /// de pagamento da nota (A Vista ou a prazo)</param>
        /// <returns></returns>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            // Only the credit side depends on payment type. A term payment (Prazo or
            // PrazoFaturado) reads CD_CONTA_CTB_APRAZO, and any other code reads CD_CONTA_CTB. The
            // debit side reads CD_CONTA_CONTABIL_DESPESA in both cases, so a debit with a term
            // payment still uses CD_CONTA_CONTABIL_DESPESA. The variable always ends as one of
            // these three literals, which is spliced into the select list, the join filter and the
            // grouping.
            string campoContaContabil = "";
            if (codigoTipoPagamento == (int)TiposPagamentoNfeSaida.Prazo || codigoTipoPagamento == (int)TiposPagamentoNfeSaida.PrazoFaturado)
                campoContaContabil = _tipoContaContabil == TipoContaContabil.Credito ?
                "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            else
                campoContaContabil = _tipoContaContabil == TipoContaContabil.Credito ?
                "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            // Append adds no separator, so every fragment below keeps a leading or trailing space.
            // Removing one would fuse two tokens, such as the last select column and FROM.
            var sbSql = new StringBuilder();
            // Product branch, with one row per subgroup summing item values. Columns with no item
            // source are the literal 0, so the column count and order match the service branch,
            // which UNION ALL pairs with these by position.
            sbSql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", campoContaContabil));
            sbSql.Append($@"        0 AS VL_ADUANEIRO,");
            sbSql.Append($@"        SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sbSql.Append($@"        SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            sbSql.Append($@"        SUM(ITENS.VL_BASE_II) AS VL_BASE_II, ");
            sbSql.Append($@"        SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            sbSql.Append($@"        SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
            sbSql.Append($@"        SUM(ITENS.VL_ICMS_DESONERADO) AS VL_ICMS_DESONERADO, ");
            sbSql.Append($@"        SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            sbSql.Append($@"        SUM(ITENS.VL_IPI) AS VL_IPI, ");
            sbSql.Append($@"        SUM(ITENS.VL_FRETE) AS VL_FRETE, ");
            // VL_FRETE and VL_FRETENF carry the same freight sum, while VL_FRETEAP is fixed at
            // zero in this branch.
            sbSql.Append($@"        SUM(ITENS.VL_FRETE) AS VL_FRETENF, ");
            sbSql.Append($@"        0 AS VL_FRETEAP, ");
            sbSql.Append($@"        SUM(ITENS.VL_FRETE_FOB) AS VL_FRETE_FOB, ");
            sbSql.Append($@"        SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
            sbSql.Append($@"        SUM(ITENS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sbSql.Append($@"        SUM(ITENS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sbSql.Append($@"        SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
            sbSql.Append($@"        0 AS VL_CSLL, ");
            sbSql.Append($@"        0 AS VL_INSS, ");
            sbSql.Append($@"        0 AS VL_IRRF, ");
            sbSql.Append($@"        0 AS VL_ISS, ");
            sbSql.Append($@"        0 AS VL_IOF,");
            sbSql.Append($@"        SUM(ITENS.VL_PIS) AS VL_PIS, ");
            sbSql.Append($@"        SUM(ITENS.VL_II) AS VL_II, ");
            sbSql.Append($@"        0 AS VL_COFINS_RETIDO, ");
            sbSql.Append($@"        0 AS VL_CSLL_RETIDO, ");
            sbSql.Append($@"        0 AS VL_INSS_RETIDO, ");
            sbSql.Append($@"        0 AS VL_IRRF_RETIDO, ");
            sbSql.Append($@"        0 AS VL_ISS_RETIDO, ");
            sbSql.Append($@"        0 AS VL_PIS_RETIDO, ");
            // Item totals feed both VL_PRODUTOS and VL_TOTAL while VL_SERVICOS stays zero. The
            // service branch does the reverse, so adding an account's rows from both branches
            // gives a VL_TOTAL equal to products plus services.
            sbSql.Append($@"        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
            sbSql.Append($@"        0 AS VL_SERVICOS, ");
            sbSql.Append($@"        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sbSql.Append($@"        0 AS VL_FCP_ICMS, ");
            sbSql.Append($@"        0 AS VL_FCP_ST, ");
            sbSql.Append($@"        0 AS VL_DESPESAS_ACESSORIAS, ");
            sbSql.Append($@"        0 AS VL_ISENTAS_ICMS, ");
            sbSql.Append($@"        0 AS VL_CUSTO_MEDIO, ");
            sbSql.Append($@"        SUM(ITENS.VL_OUTRAS) AS VL_OUTRAS");
            sbSql.Append($@"   FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS ITENS WITH (NOLOCK) ");
            sbSql.Append($@"   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sbSql.Append($@"     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            sbSql.Append($@"   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ");
            sbSql.Append($@"     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            // Filtering inside the inner join drops any item whose subgroup has no value in the
            // chosen account column. Its amounts then appear in no row, rather than under a null
            // account.
            sbSql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", campoContaContabil));
            sbSql.Append($@"   JOIN dbo.TBL_NOTAS_FATURAMENTO NOTA WITH (NOLOCK) ");
            sbSql.Append($@"   ON NOTA.CD_LANCAMENTO = ITENS.CD_LANCAMENTO ");
            // The base-class join text receives the aliases ITENS and NOTA, so renaming either
            // alias in this query needs the same change in these arguments.
            sbSql.Append(ObterSqlJoinNaturezaEstoque("ITENS", "NOTA"));
            // Only lines of the launch code held by the base class are read; if none match, this
            // branch yields no rows.
            sbSql.Append(string.Format(" WHERE ITENS.CD_LANCAMENTO = {0} ", _codigoLancamento));
            // Grouping by subgroup as well as account means two subgroups pointing at the same
            // account give separate rows. For example, subgroups 10 and 11 both mapped to account
            // X yield two X rows, so a single total per account comes only from adding those rows.
            sbSql.Append($@"  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sbSql.Append(string.Format("       SUBGRUPO.{0} ", campoContaContabil));
            sbSql.Append($@"  UNION ALL ");
            // Service branch, with the same column list but values summed per subgroup from
            // service lines. Item-only columns such as ICMS, IPI and freight are zero, and the
            // withheld tax columns are filled only here.
            sbSql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", campoContaContabil));
            sbSql.Append($@"        0 AS VL_ADUANEIRO,");
            sbSql.Append($@"        0 AS VL_BASE_ICMS, ");
            sbSql.Append($@"        0 AS VL_BASE_ICMS_SUBST, ");
            sbSql.Append($@"        0 AS VL_BASE_II, ");
            sbSql.Append($@"        0 AS VL_BASE_IPI, ");
            sbSql.Append($@"        0 AS VL_ICMS, ");
            sbSql.Append($@"        0 AS VL_ICMS_DESONERADO, ");
            sbSql.Append($@"        0 AS VL_ICMS_SUBST, ");
            sbSql.Append($@"        0 AS VL_IPI, ");
            sbSql.Append($@"        0 AS VL_FRETE,");
            sbSql.Append($@"        0 AS VL_FRETENF,");
            sbSql.Append($@"        0 AS VL_FRETEAP, ");
            sbSql.Append($@"        0 AS VL_FRETE_FOB, ");
            sbSql.Append($@"        0 AS VL_SEGURO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_COFINS) AS VL_COFINS, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_CSLL) AS VL_CSLL, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_INSS) AS VL_INSS, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_IRRF) AS VL_IRRF, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_ISS) AS VL_ISS, ");
            sbSql.Append($@"        0 AS VL_IOF,");
            sbSql.Append($@"        SUM(SERVICOS.VL_PIS) AS VL_PIS, ");
            sbSql.Append($@"        0 AS VL_II, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_COFINS_RETIDO) AS VL_COFINS_RETIDO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_CSLL_RETIDO) AS VL_CSLL_RETIDO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_INSS_RETIDO) AS VL_INSS_RETIDO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_ISS_RETIDO) AS VL_ISS_RETIDO, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_PIS_RETIDO) AS VL_PIS_RETIDO, ");
            sbSql.Append($@"        0 AS VL_PRODUTOS, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ");
            sbSql.Append($@"        SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
            sbSql.Append($@"        0 AS VL_FCP_ICMS, ");
            sbSql.Append($@"        0 AS VL_FCP_ST, ");
            sbSql.Append($@"        0 AS VL_DESPESAS_ACESSORIAS, ");
            sbSql.Append($@"        0 AS VL_ISENTAS_ICMS, ");
            sbSql.Append($@"        0 AS VL_CUSTO_MEDIO, ");
            sbSql.Append($@"        0 AS VL_OUTRAS");
            sbSql.Append($@"   FROM dbo.TBL_NOTAS_FATURAMENTO_SERVICOS SERVICOS WITH (NOLOCK) ");
            sbSql.Append($@"   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            // Service codes are matched against material codes, so a service line counts only when
            // its code exists in the materials table with a subgroup.
            sbSql.Append($@"     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ");
            sbSql.Append($@"   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ");
            sbSql.Append($@"     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            // Uses the same account column as the item branch, so both branches read one account
            // column per call.
            sbSql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", campoContaContabil));
            sbSql.Append($@"   JOIN dbo.TBL_NOTAS_FATURAMENTO NOTA WITH (NOLOCK) ");
            sbSql.Append($@"   ON NOTA.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO ");
            sbSql.Append(ObterSqlJoinNaturezaEstoque("SERVICOS", "NOTA"));
            sbSql.Append(string.Format(" WHERE SERVICOS.CD_LANCAMENTO = {0} ", _codigoLancamento));
            sbSql.Append($@"  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sbSql.Append(string.Format("       SUBGRUPO.{0} ", campoContaContabil));

            // The string is returned for the caller to run; nothing is executed against the
            // database here.
            return sbSql.ToString();
        }
    }
}
