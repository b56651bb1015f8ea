/*
 * Builds the SQL text that reads one transport-document record and returns its columns under the
 * shared lancamento aliases used by the other queries in this folder, so it can stand in for
 * ContabilizacaoLancamento like its siblings. The row is selected by _codigoLancamento alone. The
 * numeroParcela passed to the constructor reaches the base class, but this query does not read it.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoConhecimentoTransporte : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoConhecimentoTransporte(int codigoLancamento,
                                                              int numeroParcela)
            : base(codigoLancamento, numeroParcela)
        {
        }

        /// <summary>
        /// CD_CONHECIMENTO is both the lookup key and NUMERO_DOCUMENTO. Parcel, settlement item and
        /// origin are fixed at 1, so the result always describes a single-parcel entry, whatever
        /// parcel number was given.
        /// </summary>
        protected override string ObterSqlLancamento()
        {
            // The int key is interpolated directly into the last line. For code 42 that line reads
            // "\tCONHECIMENTO_TRANSPORTE.CD_CONHECIMENTO = 42" followed by a newline.
            var sql = new StringBuilder()
                      .AppendLine("")
                      .AppendLine(
                                  "SELECT ")
                      .AppendLine("\t  CONHECIMENTO_TRANSPORTE.CD_CONHECIMENTO AS CODIGO_LANCAMENTO,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_ENTIDADE_TITULOS_RECEBER AS CODIGO_ENTIDADE,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_EMPRESA AS CODIGO_EMPRESA,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_FILIAL AS CODIGO_FILIAL,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.DT_EMISSAO AS DATA_LANCAMENTO,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_CONHECIMENTO AS NUMERO_DOCUMENTO,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,")
                      .AppendLine("    1 AS NUMERO_PARCELA,")
                      .AppendLine("    1 AS CODIGO_ITEM_BAIXA,")
                      .AppendLine("    1 AS ORIGEM_CONTABILIZACAO,")
                      .AppendLine("    CONHECIMENTO_TRANSPORTE.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL")
                      .AppendLine("FROM")
                      .AppendLine("\tTBL_TRANSPORTES_CONHECIMENTO_FRETE CONHECIMENTO_TRANSPORTE")
                      .AppendLine("WHERE ")
                      .AppendLine($"\tCONHECIMENTO_TRANSPORTE.CD_CONHECIMENTO = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
