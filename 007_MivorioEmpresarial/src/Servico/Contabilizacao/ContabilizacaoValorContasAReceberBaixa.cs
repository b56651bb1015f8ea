/*
 * Builds the SQL that reads a receivables settlement for accounting, in the same shape as the
 * payables query, but from the receivables settlements table and with the _CR addition and
 * deduction columns. It filters by the entry code and installment number held in the
 * ContabilizacaoValor base fields.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    #region ContabilizacaoValorContasAReceberBaixa

    internal class ContabilizacaoValorContasAReceberBaixa : ContabilizacaoValor
    {
        public ContabilizacaoValorContasAReceberBaixa(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT CD_TABELA_CONTABIL AS CD_TABELA_CONTABIL,");
            sbSql.AppendLine("VL_PAGAMENTO,");
            // The payment amount is read again under the alias VL_TOTAL, so it also serves as the
            // row's total.
            sbSql.AppendLine("VL_PAGAMENTO AS VL_TOTAL,");
            sbSql.AppendLine("VL_COTACAO, ");
            sbSql.AppendLine("VL_OUTROS_ACRESCIMOS_CR, ");
            sbSql.AppendLine("VL_OUTRAS_DEDUCOES_CR, ");
            sbSql.AppendLine("VL_DESCONTO, ");
            sbSql.AppendLine("VL_VARIACAO, ");
            sbSql.AppendLine("VL_JURO, ");
            sbSql.AppendLine("VL_MULTA ");
            sbSql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            sbSql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0} AND NR_PARCELA = {1}", _codigoLancamento, _numeroParcela));

            // The item filter is added only for a positive codigoItem; with 0 or less, every item
            // of the installment matches, while 3 appends AND CD_ITEM = 3.
            if (codigoItem > 0)
                sbSql.AppendLine(string.Format(" AND CD_ITEM = {0}", codigoItem));

            return sbSql.ToString();
        }
    }

    #endregion
}
