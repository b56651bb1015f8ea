/*
 * Builds the query that lists the accounting table codes of a sales posting, gathered through the
 * CMEs of both its product items and its service items.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoNaturezaEstoqueNotaVenda : ContabilizacaoNaturezaEstoque
    {
        /// <summary>
        /// Picks the first value that is neither NULL nor 0, multiple code before sales code.
        /// MULTIPLA 0 with VENDAS 5 gives 5, while both 0 or NULL gives NULL.
        /// </summary>
        private const string RegraTabelaContabil = "COALESCE(NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA, 0), NULLIF(CME_CONTABILIZACAO.CD_TABELA_CONTABIL_VENDAS, 0))";

        public ContabilizacaoNaturezaEstoqueNotaVenda(int codigoLancamento)
            : base(codigoLancamento)
        { }

        protected override string ObterSqlTabelasContabeisNaturezaEstoque()
        {
            var query = new StringBuilder();
            query.Append(string.Format("SELECT DISTINCT {0} ", RegraTabelaContabil));
            query.Append("  FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS NOTAS_FATURAMENTO_ITENS WITH (NOLOCK) ");
            query.Append("  JOIN dbo.TBL_CME CME WITH (NOLOCK) ");
            query.Append("    ON NOTAS_FATURAMENTO_ITENS.CD_CME = CME.CD_CME ");
            query.Append("  JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ");
            query.Append("    ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME ");
            // Sitting in an inner join, this drops every row whose rule yields NULL, so no 0 or
            // NULL code is ever returned.
            query.Append(string.Format("   AND {0} IS NOT NULL ", RegraTabelaContabil));
            query.Append(string.Format("WHERE NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = {0} ", _codigoLancamento));
            // UNION also removes duplicates across the two halves, so a code used by both products
            // and services appears once.
            query.Append(" UNION ");
            query.Append(string.Format("SELECT DISTINCT {0} ", RegraTabelaContabil));
            query.Append("  FROM dbo.TBL_NOTAS_FATURAMENTO_SERVICOS NOTAS_FATURAMENTO_SERVICOS WITH (NOLOCK) ");
            query.Append("  JOIN dbo.TBL_CME CME WITH (NOLOCK) ");
            query.Append("    ON NOTAS_FATURAMENTO_SERVICOS.CD_CME = CME.CD_CME ");
            query.Append("  JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ");
            query.Append("    ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME ");
            query.Append(string.Format("   AND {0} IS NOT NULL ", RegraTabelaContabil));
            query.Append(string.Format("WHERE NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = {0} ", _codigoLancamento));

            return query.ToString();
        }
    }
}
