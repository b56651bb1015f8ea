/*
 * Supplies the accounting-value base with the query for one daily current-account entry. It reads
 * the output amount, input amount and accounting table code from the daily entries table, using
 * the entry code passed to the constructor.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal class ConbilizacaoValorLancamentoDiario : ContabilizacaoValor
    {
        internal readonly Entities.Financeiro.Enumeradores.OrigemContabilizacao OrigemContabilizacao;

        public ConbilizacaoValorLancamentoDiario(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT VL_SAIDA, VL_ENTRADA, CD_TABELA_CONTABIL");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS");
            // codigoItem is ignored, so only the entry code filters the rows.
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", _codigoLancamento));

            return sql.ToString();
        }
    }
}
