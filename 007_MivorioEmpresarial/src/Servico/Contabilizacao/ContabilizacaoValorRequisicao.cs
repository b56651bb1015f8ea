/*
 * Builds the SQL that totals a requisition's values per accounting table, either for the whole
 * requisition or, when codigoItem is positive, for a single item. Items are left-joined row by
 * row, and services are summed per requisition before the join. Every tax column is a constant
 * zero, so only product, service, quantity and unit-price figures carry data.
 */
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorRequisicao : ContabilizacaoValor
    {
        #region Construtores
        public ContabilizacaoValorRequisicao(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }
        #endregion

        #region Methods
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            StringBuilder comando = new StringBuilder();
            // The requisition's own table takes priority, and the item's table is used only when
            // it is NULL. Because both columns are grouping keys, a requisition with table 3 and
            // items in tables 5 and 7 still returns two rows, each labelled 3.
            comando.Append("SELECT ISNULL(REQUISICAO.CD_TABELA_CONTABIL,ITENS.CD_TABELA_CONTABIL) AS CD_TABELA_CONTABIL,");
            comando.Append("       0 AS VL_ADUANEIRO,");
            comando.Append("       0 AS VL_BASE_ICMS,");
            comando.Append("       0 AS VL_BASE_ICMS_SUBST,");
            comando.Append("       0 AS VL_BASE_II,");
            comando.Append("       0 AS VL_BASE_IPI,");
            comando.Append("       0 AS VL_COFINS,");
            comando.Append("       0 AS VL_COFINS_RETIDO,");
            comando.Append("       0 AS VL_CSLL,");
            comando.Append("       0 AS VL_CSLL_RETIDO,");
            comando.Append("       0 AS VL_DESCONTO_ITENS,");
            comando.Append("       0 AS VL_FRETE,");
            comando.Append("       0 AS VL_FRETEAP,");
            comando.Append("       0 AS VL_FRETE_FOB,");
            comando.Append("       0 AS VL_ICMS,");
            comando.Append("       0 AS VL_ICMS_SUBST,");
            comando.Append("       0 AS VL_II,");
            comando.Append("       0 AS VL_INSS,");
            comando.Append("       0 AS VL_INSS_RETIDO,");
            comando.Append("       0 AS VL_IOF,");
            comando.Append("       0 AS VL_IPI,");
            comando.Append("       0 AS VL_IRRF,");
            comando.Append("       0 AS VL_IRRF_RETIDO,");
            comando.Append("       0 AS VL_ISS,");
            comando.Append("       0 AS VL_ISS_RETIDO,");
            comando.Append("       0 AS VL_PIS,");
            comando.Append("       0 AS VL_PIS_RETIDO,");
            // ISNULL turns missing item values into 0, so without an item filter a requisition
            // with no items still returns one row with products at 0.
            comando.Append("       SUM(ISNULL(ITENS.VL_TOTAL, 0)) AS VL_PRODUTOS,");
            comando.Append("       SUM(ISNULL(ITENS.NR_QUANTIDADE, 0)) AS NR_QUANTIDADE_ITEM,");
            comando.Append("       SUM(ISNULL(ITENS.VL_UNITARIO, 0)) AS VL_UNITARIO_ITEM,");
            comando.Append("       SUM(ISNULL(ITENS.VL_DESCONTO, 0)) AS VL_DESCONTO,");
            comando.Append("       SUM(ISNULL(ITENS.NR_QUANTIDADE_CONVERTIDA, 0)) AS NR_QUANTIDADE_CONVERTIDA,");
            comando.Append("       SUM(ISNULL(ITENS.VL_UNITARIO_CONVERTIDO, 0)) AS VL_UNITARIO_CONVERTIDO,");
            comando.Append("       SUM(ISNULL(ITENS.NR_QUANTIDADE_ORIGINAL, 0)) AS NR_QUANTIDADE_ORIGINAL,");
            comando.Append("       SUM(ISNULL(ITENS.NR_QUANTIDADE_DEVOLVIDA, 0)) AS NR_QUANTIDADE_DEVOLVIDA,");
            comando.Append("       MAX(ISNULL(SERVICOS.NR_QUANTIDADE, 0)) AS NR_QUANTIDADE_SERVICO,");
            comando.Append("       MAX(ISNULL(SERVICOS.VL_UNITARIO, 0)) AS VL_UNITARIO_SERVICO,");
            comando.Append("       0 AS VL_SEGURO,");
            comando.Append("       REQUISICAO.VL_SERVICOS,");
            // With an item filter, the total is that item's VL_TOTAL, which is why the same
            // expression is also added to GROUP BY; otherwise the requisition header total is
            // used.
            comando.Append(codigoItem > 0 ? "ITENS.VL_TOTAL," : "REQUISICAO.VL_TOTAL,");
            // For example, items of 30 and 20 in one group plus services summing to 15 give 50 +
            // 15 = 65.
            comando.Append("       (SUM(ISNULL(ITENS.VL_TOTAL, 0)) + MAX(ISNULL(SERVICOS.VL_TOTAL, 0))) AS VL_PRODUTOS_SERVICOS");
            comando.Append("  FROM dbo.TBL_REQUISICAO REQUISICAO");
            // Services are summed per requisition before being joined, so each item row meets a
            // single service row and the service sums are read once per group with MAX.
            comando.Append("  LEFT JOIN dbo.TBL_REQUISICAO_ITENS ITENS");
            comando.Append("    ON REQUISICAO.CD_REQUISICAO = ITENS.CD_REQUISICAO");
            comando.Append("  LEFT JOIN (SELECT CD_REQUISICAO, SUM(ISNULL(NR_QUANTIDADE, 0)) AS NR_QUANTIDADE, SUM(ISNULL(VL_UNITARIO, 0)) AS VL_UNITARIO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
            comando.Append("               FROM dbo.TBL_REQUISICAO_SERVICOS GROUP BY CD_REQUISICAO) SERVICOS");
            comando.Append("    ON REQUISICAO.CD_REQUISICAO = SERVICOS.CD_REQUISICAO ");
            // The requisition code, and the item code below, are formatted directly into the SQL
            // text.
            comando.Append($"WHERE REQUISICAO.CD_REQUISICAO = {_codigoLancamento}");
            if (codigoItem > 0)
            {
                // This filter applies to the left-joined item table, so a requisition without that
                // item returns no row at all rather than a zero row.
                comando.Append($" AND ITENS.CD_ITEM = {codigoItem}");
            }

            // Header columns selected without aggregation must appear as grouping keys; the split
            // into separate rows comes from the two table-code columns.
            comando.Append(" GROUP BY REQUISICAO.CD_TABELA_CONTABIL,");
            comando.Append("       REQUISICAO.VL_SERVICOS,");
            comando.Append("       REQUISICAO.VL_TOTAL,");
            comando.Append(codigoItem > 0 ? "       ITENS.VL_TOTAL," : "");
            comando.Append("       ITENS.CD_TABELA_CONTABIL");

            return comando.ToString();
        }
        #endregion
    }
}
