/*
 * Builds the query for a requisition entry by joining TBL_REQUISICAO to its items, so it returns
 * one row per requisition item rather than one per document. Each row carries the item code as
 * CodigoItem. Its accounting table falls back to the item's table when the header has none, and
 * its payment type is chosen from the header's payment form.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoRequisicao : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoRequisicao(int codigoLancamento,
                                                  int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_REQUISICAO.CD_REQUISICAO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("       CD_ENTIDADE AS CODIGO_ENTIDADE,");
            sql.AppendLine("       CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("       CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("       DT_EMISSAO AS DATA_LANCAMENTO,");
            sql.AppendLine("       TBL_REQUISICAO.CD_REQUISICAO AS NUMERO_DOCUMENTO,");
            sql.AppendLine("       TBL_REQUISICAO.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("       TBL_REQUISICAO.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("       1 AS NUMERO_PARCELA,");
            sql.AppendLine("       1 AS CODIGO_ITEM_BAIXA,");
            sql.AppendLine("       1 AS ORIGEM_CONTABILIZACAO,");
            // ISNULL prefers the header's table. A header with table 4 gives 4 on every row, while
            // a header with NULL gives each row its own item's table.
            sql.AppendLine("       ISNULL(TBL_REQUISICAO.CD_TABELA_CONTABIL, TBL_REQUISICAO_ITENS.CD_TABELA_CONTABIL) AS CODIGO_TABELA_CONTABIL,");
            sql.AppendLine("       TBL_REQUISICAO_ITENS.CD_ITEM AS CodigoItem");

            // With no payment form on the requisition, the type comes from a form whose
            // description contains PRAZO. TOP (1) without ORDER BY leaves the choice among several
            // matches to the database. Otherwise the form's own type is looked up, which is NULL
            // if that form is missing.
            sql.AppendLine("       , CASE ");
            sql.AppendLine("            WHEN TBL_REQUISICAO.CD_FORMA_PAGAMENTO is null  THEN ");
            sql.AppendLine("            (SELECT TOP (1) CD_TIPO_PAGAMENTO FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO WHERE TBL_FINANCEIRO_FORMAS_PAGAMENTO.DS_FORMA_PAGAMENTO LIKE '%PRAZO%' )");
            sql.AppendLine("        ELSE");
            sql.AppendLine("        (SELECT CD_TIPO_PAGAMENTO FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO WHERE CD_FORMA_PAGAMENTO = TBL_REQUISICAO.CD_FORMA_PAGAMENTO) ");
            sql.AppendLine("        END AS CODIGO_TIPO_PAGAMENTO");
            sql.AppendLine("FROM dbo.TBL_REQUISICAO WITH (NOLOCK)");
            // Because this is an INNER JOIN, a requisition without items returns no rows at all.
            sql.AppendLine("INNER JOIN TBL_REQUISICAO_ITENS ON TBL_REQUISICAO.CD_REQUISICAO = TBL_REQUISICAO_ITENS.CD_REQUISICAO");
            sql.AppendLine($"WHERE TBL_REQUISICAO.CD_REQUISICAO = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
