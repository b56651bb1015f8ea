/*
 * Builds the SQL that reads a payables settlement for accounting. ObterSqlLancamento selects the
 * payment, exchange-rate, other additions, other deductions, discount, variation, interest and
 * fine amounts from the payables settlements table, filtered by the entry code and installment
 * number held in the ContabilizacaoValor base fields.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    #region ContabilizacaoValorContasAPagarBaixa

    internal sealed class ContabilizacaoValorContasAPagarBaixa : ContabilizacaoValor
    {
        public ContabilizacaoValorContasAPagarBaixa(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT CD_TABELA_CONTABIL AS CD_TABELA_CONTABIL,");
            sbSql.AppendLine("VL_PAGAMENTO,");
            // VL_PAGAMENTO is read a second time under the alias VL_TOTAL, so the payment amount
            // also serves as the row's total.
            sbSql.AppendLine("VL_PAGAMENTO AS VL_TOTAL,");
            sbSql.AppendLine("VL_COTACAO, ");
            sbSql.AppendLine("VL_OUTROS_ACRESCIMOS_CP, ");
            sbSql.AppendLine("VL_OUTRAS_DEDUCOES_CP, ");
            sbSql.AppendLine("VL_DESCONTO, ");
            sbSql.AppendLine("VL_VARIACAO, ");
            sbSql.AppendLine("VL_JURO,");
            sbSql.AppendLine("VL_MULTA ");
            sbSql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            sbSql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0} AND NR_PARCELA = {1}", _codigoLancamento, _numeroParcela));

            // With the default codigoItem of 0, or any negative value, no item filter is added and
            // every item of the installment matches; a value of 7 appends AND CD_ITEM = 7.
            if (codigoItem > 0)
                sbSql.AppendLine(string.Format(" AND CD_ITEM = {0}", codigoItem));

            return sbSql.ToString();
        }
    }

    #endregion
}
