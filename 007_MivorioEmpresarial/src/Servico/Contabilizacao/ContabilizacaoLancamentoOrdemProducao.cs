/*
 * Builds the query for a production-order entry: one row of TBL_ORDEM_PRODUCAO selected by
 * CD_ENTRADA, with the customer as entity and the order code repeated as document number. As in
 * the transport query, parcel, item and origin are constants of 1, and the constructor's parcel
 * number does not filter.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoOrdemProducao : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoOrdemProducao(int codigoLancamento,
                                                     int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento()
        {
            // The chained AppendLine calls put one clause per line. For order 7 the final line is
            // "\tORDEM_PRODUCAO.CD_ENTRADA = 7" followed by a newline.
            var sql = new StringBuilder()
                      .AppendLine("SELECT \t")
                      .AppendLine("\t  ORDEM_PRODUCAO.CD_ENTRADA AS CODIGO_LANCAMENTO,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_CLIENTE AS CODIGO_ENTIDADE,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_EMPRESA AS CODIGO_EMPRESA,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_FILIAL AS CODIGO_FILIAL,")
                      .AppendLine("    ORDEM_PRODUCAO.DT_ENTRADA AS DATA_LANCAMENTO,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_ENTRADA AS NUMERO_DOCUMENTO,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,")
                      .AppendLine("    1 AS NUMERO_PARCELA,")
                      .AppendLine("    1 AS CODIGO_ITEM_BAIXA,")
                      .AppendLine("    1 AS ORIGEM_CONTABILIZACAO,")
                      .AppendLine("    ORDEM_PRODUCAO.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL")
                      .AppendLine("FROM")
                      .AppendLine("\tTBL_ORDEM_PRODUCAO ORDEM_PRODUCAO")
                      .AppendLine("WHERE ")
                      .AppendLine($"\tORDEM_PRODUCAO.CD_ENTRADA = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
