/*
 * Builds the query for a purchase-invoice entry. It reads one row of
 * TBL_COMPRAS_NOTAFISCAL_ENTRADA by CD_ENTRADA and reports the supplier as CODIGO_ENTIDADE. Parcel
 * and settlement item are fixed at 1, no ORIGEM_CONTABILIZACAO column is returned, and a payment
 * type is added.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoNotaCompra : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoNotaCompra(int codigoLancamento,
                                                  int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();
            // Append adds no line breaks, so the trailing space on each fragment is what keeps
            // tokens apart. The WHERE clause lands straight after "WITH (NOLOCK) ".
            sql.Append("SELECT CD_ENTRADA AS CODIGO_LANCAMENTO, ");
            sql.Append("       CD_FORNECEDOR AS CODIGO_ENTIDADE, ");
            sql.Append("       CD_EMPRESA AS CODIGO_EMPRESA, ");
            sql.Append("       CD_FILIAL AS CODIGO_FILIAL, ");
            sql.Append("       DT_ENTRADA AS DATA_LANCAMENTO, ");
            sql.Append("       NR_DOCUMENTO AS NUMERO_DOCUMENTO, ");
            sql.Append("       CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO, ");
            sql.Append("       CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO, ");
            sql.Append("       1 AS NUMERO_PARCELA, ");
            sql.Append("       1 AS CODIGO_ITEM_BAIXA, ");
            sql.Append("       CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL ");
            // The correlated subquery maps the invoice's CD_FORMA_PAGAMENTO to a
            // CD_TIPO_PAGAMENTO. An invoice whose form is null or has no match gets a NULL
            // CODIGO_TIPO_PAGAMENTO.
            sql.Append("       ,(SELECT CD_TIPO_PAGAMENTO FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO WHERE CD_FORMA_PAGAMENTO = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORMA_PAGAMENTO) AS CODIGO_TIPO_PAGAMENTO ");
            // WITH (NOLOCK) reads the invoice table without taking shared locks.
            sql.Append("  FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA WITH (NOLOCK) ");
            sql.Append($"WHERE CD_ENTRADA = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
