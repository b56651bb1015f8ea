/*
 * Builds the two SQL queries for purchase-entry notes. The first returns the distinct multiple
 * accounting tables configured for the entry's items. The second returns one row per item with
 * header data, aliased to the column names that ObterLancamentos maps into
 * ContabilizacaoLancamento.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao.ContabilizacaoItensLancamento
{
    internal sealed class ContabilizacaoLancamentoNotaCompraItens : ContabilizacaoLancamentoItens
    {
        public ContabilizacaoLancamentoNotaCompraItens(int codigoLancamento) : base(codigoLancamento) { }

        /// <summary>
        /// GROUP BY collapses duplicates, so an entry with three items sharing one CME yields a
        /// single table code. CME rules with a null table are dropped in the join, and only rules
        /// whose CD_FILIAL matches the note's own CD_FILIAL count.
        /// </summary>
        protected override string ObterSqlTabelasContabeisLancamentoItens()
        {
            StringBuilder comando = new StringBuilder();

            comando.AppendLine("SELECT CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA");
            comando.AppendLine("  FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            comando.AppendLine("  JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTAFISCAL_ENTRADA WITH (NOLOCK) ON NOTAFISCAL_ENTRADA.CD_ENTRADA = NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            comando.AppendLine("  JOIN TBL_CME CME WITH (NOLOCK) ON NOTAFISCAL_ENTRADA_ITENS.CD_CME = CME.CD_CME");
            comando.AppendLine("  JOIN TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL ");
            // The entry code is formatted straight into the text as the CD_ENTRADA filter.
            comando.AppendLine(string.Format(" WHERE NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = {0}", _codigoLancamento));
            comando.AppendLine("   AND CME_CONTABILIZACAO.CD_FILIAL = NOTAFISCAL_ENTRADA.CD_FILIAL");
            comando.AppendLine(" GROUP BY CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA");

            return comando.ToString();
        }

        protected override string ObterSqlLancamentoItens()
        {
            StringBuilder comando = new StringBuilder();

            comando.AppendLine("SELECT I.CD_ENTRADA AS CODIGO_LANCAMENTO,");
            comando.AppendLine("    CD_FORNECEDOR AS CODIGO_ENTIDADE,");
            comando.AppendLine("    CD_EMPRESA AS CODIGO_EMPRESA,");
            comando.AppendLine("    CD_FILIAL AS CODIGO_FILIAL,");
            comando.AppendLine("    DT_ENTRADA AS DATA_LANCAMENTO,");
            comando.AppendLine("    NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
            comando.AppendLine("    I.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            comando.AppendLine("    I.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            // Every row reports installment 1, so purchase entries come out as single-installment.
            comando.AppendLine("    1 AS NUMERO_PARCELA,");
            comando.AppendLine("    CD_ITEM AS CODIGO_ITEM_BAIXA,");
            comando.AppendLine("    CD_MATERIAL AS CODIGO_MATERIAL,");
            // This is the item's own accounting table, taken from the entry item rather than from
            // the CME rule that the other query reads.
            comando.AppendLine("    I.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL");
            comando.AppendLine("FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS AS I");
            comando.AppendLine("JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA AS E ON E.CD_ENTRADA = I.CD_ENTRADA");
            comando.AppendLine(string.Format("WHERE I.CD_ENTRADA = {0}", _codigoLancamento));
            return comando.ToString();
        }
    }
}
