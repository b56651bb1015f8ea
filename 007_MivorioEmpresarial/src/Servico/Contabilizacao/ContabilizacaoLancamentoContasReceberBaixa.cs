/*
 * Builds the SQL text that selects a payment (baixa) of a receivable title for accounting. It
 * follows the same shape as the payable query, but reads the customer code as the entity.
 * ObterSqlLancamento joins each payment with its title and installment and filters by the launch
 * code and installment number kept by the base ContabilizacaoLancamento. It adds an item filter
 * only for a positive item code.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoLancamentoContasReceberBaixa : ContabilizacaoLancamento
    {
        /// <summary>
        /// Zero, the constructor default, means no item filter is added.
        /// </summary>
        private readonly int _codigoItem;

        /// <summary>
        /// Callers may omit codigoItem to select all payments of the installment. The constant 0 is
        /// passed on as the base class's third argument.
        /// </summary>
        public ContabilizacaoLancamentoContasReceberBaixa(int codigoLancamento, int codigoParcela, int codigoItem = 0) :
            base(codigoLancamento, codigoParcela, 0)
        {
            _codigoItem = codigoItem;
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT DISTINCT TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.NR_DOCUMENTO AS NumeroDocumento,");
            // CD_CLIENTE fills the CODIGO_ENTIDADE alias, the column the payable query fills with
            // the supplier code.
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE AS CODIGO_ENTIDADE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.DT_PAGAMENTO AS DATA_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA AS NUMERO_PARCELA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_ITEM AS CODIGO_ITEM_BAIXA,");
            sql.AppendLine("       1 AS ORIGEM_CONTABILIZACAO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_ITEM AS CodigoItem,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_CONTA_CORRENTE AS CODIGO_CONTA_CORRENTE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.DS_REFERENTE AS DescricaoReferente");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            // The title join is keyed by launch code, while the installment join matches on
            // installment number alone.
            sql.AppendLine("       JOIN TBL_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("           ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            sql.AppendLine("       JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.NR_PARCELA = TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = {_codigoLancamento}");
            // This filter uses the installment table's column, which the join keeps equal to the
            // payment's NR_PARCELA. It therefore selects the same rows as filtering the payment
            // table would. Example: launch 42 and installment 2 yield CD_LANCAMENTO = 42 AND
            // NR_PARCELA = 2.
            sql.AppendLine($"      AND TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA = {_numeroParcela}");

            // A positive item narrows the result to one payment. Otherwise every payment of that
            // installment is returned.
            if (_codigoItem > 0)
            {
                sql.AppendLine($"  AND TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_ITEM = {_codigoItem}");
            }
            
            // The returned text ends with a line break, because AppendLine adds one after each
            // part.
            return sql.ToString();
        }
    }
}
