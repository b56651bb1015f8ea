/*
 * Builds the query for the receipts of the receivable titles that belong to one billing note. From
 * it the accounting-value base can read the paid amount, exchange rate, additions, deductions,
 * discount, variation, interest, fine and installment of each receipt. Here codigoLancamento is a
 * billing note code, and the installment number given to the constructor can narrow the result to
 * one installment.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal class ContabilizacaoValorContasAReceberBaixaNotaFaturamento : ContabilizacaoValor
    {
        public ContabilizacaoValorContasAReceberBaixaNotaFaturamento(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_TABELA_CONTABIL AS CD_TABELA_CONTABIL,");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_PAGAMENTO,");
            // The paid amount is selected twice, once as VL_PAGAMENTO and once as VL_TOTAL, so
            // either column name yields it.
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_PAGAMENTO AS VL_TOTAL,");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_COTACAO, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_OUTROS_ACRESCIMOS_CR, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_OUTRAS_DEDUCOES_CR, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_DESCONTO, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_VARIACAO, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_JURO, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.VL_MULTA, ");
            sql.AppendLine("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.NR_PARCELA ");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            // The join reaches the title, which holds the billing note code; a note with several
            // titles or receipts gives one row per receipt.
            sql.AppendLine("JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            sql.AppendLine(string.Format("WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO = {0}", _codigoLancamento));
            // An installment of zero or less adds no filter and returns every receipt of the note;
            // an installment of 2 appends a condition on NR_PARCELA = 2.
            if (_numeroParcela > 0)
            {
                sql.AppendLine(string.Format(" AND TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.NR_PARCELA = {0}", _numeroParcela));
            }

            return sql.ToString();
        }
    }
}
