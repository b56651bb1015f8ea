/*
 * Produces the query for a daily current-account entry. It reads one row of the daily-entries
 * table by CD_LANCAMENTO and maps it onto the shared lancamento aliases. The numeroParcela handed
 * to the constructor plays no part in the filter, and the row always reports parcel, settlement
 * item, origin and CodigoItem as 1.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// This is the only class in this folder that is not sealed, so it is the one that can be
    /// subclassed.
    /// </summary>
    class ContabilizacaoLancamentoDiario : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoDiario(int codigoLancamento,
                                              int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_ENTIDADE AS CODIGO_ENTIDADE,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.DT_LANCAMENTO AS DATA_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("       1 AS NUMERO_PARCELA,");
            sql.AppendLine("       1 AS CODIGO_ITEM_BAIXA,");
            sql.AppendLine("       1 AS ORIGEM_CONTABILIZACAO,");
            // ISNULL turns a missing accounting table into 0, so an entry without a table yields
            // CODIGO_TABELA_CONTABIL = 0 instead of NULL.
            sql.AppendLine("       ISNULL(TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_TABELA_CONTABIL, 0) AS CODIGO_TABELA_CONTABIL,");
            sql.AppendLine("       1 AS CodigoItem,");
            // The current account code and DS_REFERENTE (as DESCRICAO_REFERENTE) are extra columns
            // that the transport and production-order queries do not return.
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_CONTA_CORRENTE AS CODIGO_CONTA_CORRENTE,");
            sql.AppendLine("       TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.DS_REFERENTE AS DESCRICAO_REFERENTE");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_LANCAMENTO = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
