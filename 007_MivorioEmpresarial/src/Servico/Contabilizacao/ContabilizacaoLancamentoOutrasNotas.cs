/*
 * Builds the query for an issued note. It reads one row of TBL_NOTAS_EMITIDAS by CD_NOTA, in the
 * same shape as the purchase-invoice query: parcel and item fixed at 1, no origin column, and a
 * payment type looked up from the note's payment form.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoOutrasNotas : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoOutrasNotas(int codigoLancamento,
                                                   int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            // These fragments are joined with Append and no line breaks, so the trailing spaces
            // are the only separators between clauses.
            sql.Append("SELECT CD_NOTA AS CODIGO_LANCAMENTO, ");
            sql.Append("       CD_ENTIDADE AS CODIGO_ENTIDADE, ");
            sql.Append("       CD_EMPRESA AS CODIGO_EMPRESA, ");
            sql.Append("       CD_FILIAL AS CODIGO_FILIAL, ");
            sql.Append("       DT_LANCAMENTO AS DATA_LANCAMENTO, ");
            sql.Append("       NR_DOCUMENTO AS NUMERO_DOCUMENTO, ");
            sql.Append("       CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO, ");
            sql.Append("       CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO, ");
            sql.Append("       1 AS NUMERO_PARCELA, ");
            sql.Append("       1 AS CODIGO_ITEM_BAIXA, ");
            sql.Append("       CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL ");
            // The subquery maps the note's CD_FORMA_PAGAMENTO to CD_TIPO_PAGAMENTO. A note with a
            // null or unmatched form yields a NULL payment type.
            sql.Append("       ,(SELECT CD_TIPO_PAGAMENTO FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO WHERE CD_FORMA_PAGAMENTO = TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO) AS CODIGO_TIPO_PAGAMENTO ");
            sql.Append("  FROM dbo.TBL_NOTAS_EMITIDAS WITH (NOLOCK) ");
            sql.Append($"WHERE CD_NOTA = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
