/*
 * Builds the query for a receivables settlement. It joins settlement rows (BAIXAS) to their titles
 * through CD_LANCAMENTO and keeps those whose title belongs to billing note _codigoLancamento and
 * whose settlement parcel equals _numeroParcela. Unlike the single-record queries beside it, both
 * constructor values filter the rows. Company, date, users, accounting table and current account
 * come from the settlement row, while entity, branch and document number come from the title.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoContasReceberBaixaNotasFaturamento : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoContasReceberBaixaNotasFaturamento(int codigoLancamento,
                                                                          int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            // DISTINCT drops rows that repeat every selected value. Rows whose CD_ITEM or
            // CD_CONTA_CORRENTE differ remain, so one parcel can still return several rows.
            sql.AppendLine("SELECT DISTINCT TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE AS CODIGO_ENTIDADE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.DT_PAGAMENTO AS DATA_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            // NR_PARCELA keeps its own column name instead of the NUMERO_PARCELA alias the other
            // queries use. CD_ITEM is emitted twice, as CODIGO_ITEM_BAIXA and as CodigoItem, so
            // readers of either name get the item.
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.NR_PARCELA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_ITEM AS CODIGO_ITEM_BAIXA,");
            sql.AppendLine("       1 AS ORIGEM_CONTABILIZACAO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_ITEM AS CodigoItem,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_CONTA_CORRENTE AS CODIGO_CONTA_CORRENTE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_ARECEBER.NR_DOCUMENTO AS NumeroDocumento");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            sql.AppendLine("       JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            // Example: note 15 with parcel 2 produces "WHERE ...CD_NOTA_FATURAMENTO = 15" followed
            // by "AND ...NR_PARCELA = 2", each on its own line.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO = {_codigoLancamento}");
            sql.AppendLine($"AND TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.NR_PARCELA = {_numeroParcela}");

            return sql.ToString();
        }
    }
}
