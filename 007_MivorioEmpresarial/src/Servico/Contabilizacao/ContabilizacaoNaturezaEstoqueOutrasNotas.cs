/*
 * Builds the query for other entry and exit notes, listing the distinct multiple accounting table
 * codes found through the CMEs of the note's product and service items, keyed by CD_NOTA.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoNaturezaEstoqueOutrasNotas : ContabilizacaoNaturezaEstoque
    {
        public ContabilizacaoNaturezaEstoqueOutrasNotas(int codigoLancamento)
            : base(codigoLancamento)
        { }

        protected override string ObterSqlTabelasContabeisNaturezaEstoque()
        {
            var query = new StringBuilder();
            // Only the multiple table code is read here. The fragments are joined with no
            // separator, so each one must begin or end with whitespace for the SQL to stay valid.
            query.Append("SELECT DISTINCT CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA AS CD_TABELA_CONTABIL");
            query.Append("  FROM dbo.TBL_NOTAS_EMITIDAS_ITENS NOTAS_EMITIDAS_ITENS WITH (NOLOCK)");
            query.Append("  JOIN dbo.TBL_CME CME WITH (NOLOCK)");
            query.Append("    ON NOTAS_EMITIDAS_ITENS.CD_CME = CME.CD_CME");
            query.Append("  JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK)");
            query.Append("    ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");
            // Rows with no multiple code are filtered out in the join, so NULL never appears in
            // the list.
            query.Append("   AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL ");
            query.Append(string.Format("WHERE NOTAS_EMITIDAS_ITENS.CD_NOTA = {0}", _codigoLancamento));
            // UNION merges item and service codes and drops duplicates between them.
            query.Append(" UNION ");
            query.Append("SELECT DISTINCT CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA AS CD_TABELA_CONTABIL");
            query.Append("  FROM dbo.TBL_NOTAS_EMITIDAS_SERVICOS NOTAS_EMITIDAS_SERVICOS WITH (NOLOCK)");
            query.Append("  JOIN dbo.TBL_CME CME WITH (NOLOCK)");
            query.Append("    ON NOTAS_EMITIDAS_SERVICOS.CD_CME = CME.CD_CME");
            query.Append("  JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK)");
            query.Append("    ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");
            query.Append("   AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL ");
            query.Append(string.Format("WHERE NOTAS_EMITIDAS_SERVICOS.CD_NOTA = {0}", _codigoLancamento));

            return query.ToString();
        }
    }
}
