/*
 * Supplies the two item-level queries that ContabilizacaoLancamentoItens requests for an issued
 * note. One lists each distinct accounting table used by the note's items. The other returns one
 * row per goods item and one per service line, shaped with the lancamento aliases and carrying the
 * item code and material. Only the note key given to the constructor is used; there is no parcel
 * number here.
 */
using System.Text;
using Mivorio.Empresarial.Servico.Contabilizacao.ContabilizacaoItensLancamento;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoLancamentoOutrasNotasItens : ContabilizacaoLancamentoItens
    {
        public ContabilizacaoLancamentoOutrasNotasItens(int codigoLancamento) : base(codigoLancamento)
        {
        }

        /// <summary>
        /// Returns one row per accounting table referenced by the note's items. The inner join to
        /// TBL_CONTABIL_TABELA_CONTABIL drops items whose table is null or unmatched, and GROUP BY
        /// collapses repeats: items on tables 5, 5 and 9 yield the rows 5 and 9. This query filters
        /// on NOTAFISCAL.CD_NOTA, not on CD_LANCAMENTO.
        /// </summary>
        protected override string ObterSqlLancamentoItens()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TABELA.CD_TABELA_CONTABIL AS CodigoTabelaContabil");
            sql.AppendLine("  FROM TBL_NOTAS_EMITIDAS_ITENS NOTAFISCAL_ITENS WITH (NOLOCK)");
            sql.AppendLine("  JOIN TBL_NOTAS_EMITIDAS NOTAFISCAL WITH (NOLOCK) ON NOTAFISCAL.CD_NOTA = NOTAFISCAL_ITENS.CD_NOTA");
            sql.AppendLine("  JOIN TBL_CONTABIL_TABELA_CONTABIL TABELA WITH (NOLOCK) ON NOTAFISCAL_ITENS.CD_TABELA_CONTABIL = TABELA.CD_TABELA_CONTABIL");
            sql.AppendLine($" WHERE NOTAFISCAL.CD_NOTA = {_codigoLancamento}");
            sql.AppendLine($" GROUP BY TABELA.CD_TABELA_CONTABIL");

            return sql.ToString();
        }

        /// <summary>
        /// Combines goods items and service lines with UNION, both keyed on CD_LANCAMENTO rather
        /// than the CD_NOTA used by the other query. UNION also removes rows that are identical
        /// across both halves. Columns are matched by position, so the two SELECT lists must keep
        /// the same order and count.
        /// </summary>
        protected override string ObterSqlTabelasContabeisLancamentoItens()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ITENS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("    CD_CLIENTE AS CODIGO_ENTIDADE,");
            sql.AppendLine("    CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("    CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("    DT_EMISSAO AS DATA_LANCAMENTO,");
            sql.AppendLine("    NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
            sql.AppendLine("    ITENS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("    ITENS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("    1 AS NUMERO_PARCELA,");
            sql.AppendLine("    CD_ITEM AS CODIGO_ITEM_BAIXA,");
            sql.AppendLine("    CD_MATERIAL AS CODIGO_MATERIAL,");
            sql.AppendLine("    ITENS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL");
            sql.AppendLine("FROM dbo.TBL_NOTAS_EMITIDAS_ITENS AS ITENS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS AS NOTA ON NOTA.CD_LANCAMENTO = ITENS.CD_LANCAMENTO");
            sql.AppendLine($"WHERE ITENS.CD_LANCAMENTO = {_codigoLancamento}");
            // The first half filters on ITENS.CD_LANCAMENTO and the second on NOTA.CD_LANCAMENTO.
            // Through each join these columns carry the same value.
            sql.AppendLine("UNION"); //SERVIÇO

            sql.AppendLine("SELECT SERVICOS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("    CD_CLIENTE AS CODIGO_ENTIDADE,");
            sql.AppendLine("    CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("    CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("    DT_EMISSAO AS DATA_LANCAMENTO,");
            sql.AppendLine("    NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
            sql.AppendLine("    SERVICOS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("    SERVICOS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("    1 AS NUMERO_PARCELA,");
            sql.AppendLine("    SERVICOS.CD_ITEM AS CODIGO_ITEM_BAIXA,");
            // Service lines have no material, so a constant 0 fills the CODIGO_MATERIAL position.
            // The result takes its column names from the first SELECT, so this alias does not
            // appear in the output.
            sql.AppendLine("    0 AS CD_MATERIAL,");
            sql.AppendLine("    SERVICOS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL");
            sql.AppendLine("FROM DBO.TBL_NOTAS_EMITIDAS_SERVICOS SERVICOS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS AS NOTA ON NOTA.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO");
            sql.AppendLine($"WHERE NOTA.CD_LANCAMENTO = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
