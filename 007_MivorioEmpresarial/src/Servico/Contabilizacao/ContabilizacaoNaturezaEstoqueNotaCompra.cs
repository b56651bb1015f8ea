/*
 * Builds the query that lists the distinct accounting table codes of a purchase entry note's item
 * CMEs, using only the accounting row for the note's own branch.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoNaturezaEstoqueNotaCompra : ContabilizacaoNaturezaEstoque
    {
        public ContabilizacaoNaturezaEstoqueNotaCompra(int codigoLancamento)
            : base(codigoLancamento)
        { }

        protected override string ObterSqlTabelasContabeisNaturezaEstoque()
        {
            var query = new StringBuilder();
            // The multiple table code wins whenever it is not NULL, otherwise the purchases code
            // is used, and 0 when both are NULL. For example, MULTIPLA NULL with COMPRAS 7 gives
            // 7, and MULTIPLA 3 gives 3 whatever COMPRAS holds.
            query.AppendLine("SELECT ISNULL(IIF (CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NULL, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA), 0) AS CD_TABELA_CONTABIL");
            query.AppendLine("  FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            query.AppendLine("  JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTAFISCAL_ENTRADA WITH (NOLOCK) ON NOTAFISCAL_ENTRADA.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            query.AppendLine("  JOIN TBL_CME CME WITH (NOLOCK) ON NOTAFISCAL_ENTRADA_ITENS.CD_CME = CME.CD_CME");
            query.AppendLine("  JOIN TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");
            query.AppendLine(string.Format(" WHERE NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = {0}", _codigoLancamento));
            // Ties the CME accounting row to the note's branch; without it, a CME set up for
            // several branches would add each branch's code.
            query.AppendLine("   AND CME_CONTABILIZACAO.CD_FILIAL = NOTAFISCAL_ENTRADA.CD_FILIAL");
            // Grouping on the resulting table code removes duplicates across items, so each
            // table code appears once in the list.
            query.AppendLine(" GROUP BY ISNULL(IIF (CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NULL, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_COMPRAS, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA), 0)");

            return query.ToString();
        }
    }
}
