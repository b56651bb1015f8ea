/*
 * Builds the SQL that condenses one issued invoice (TBL_NOTAS_EMITIDAS, CD_NOTA =
 * _codigoLancamento) into a single row of accounting values. Header values are read as they are,
 * item values are summed across TBL_NOTAS_EMITIDAS_ITENS, and service values come from a
 * per-invoice derived table. Retained taxes and a few others are literal zeros. Every header
 * column that is not aggregated is repeated in GROUP BY, so the grouping never splits the invoice.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOutrasNotas : ContabilizacaoValor
    {
        public ContabilizacaoValorOutrasNotas(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
            : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            // Both details tables are LEFT JOINed on CD_NOTA. Services are summed per CD_NOTA
            // before the join, so each item row meets at most one services row.
            var Sql = new StringBuilder();
            // Each plain NOTAS_FATURAMENTO column in this list must also appear in the GROUP BY
            // below. Otherwise SQL Server rejects the query, so a new header column needs both
            // edits.
            Sql.AppendLine("SELECT NOTAS_FATURAMENTO.CD_TABELA_CONTABIL,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_ADUANEIRO, 0)) AS VL_ADUANEIRO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_ICMS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_ICMS_SUBST,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_BASE_II, 0)) AS VL_BASE_II,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_IPI,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_COFINS,");
            // These columns are constant 0 here and are not read from any table.
            Sql.AppendLine("       0 AS VL_COFINS_RETIDO,");
            Sql.AppendLine("       0 AS VL_CSLL,");
            Sql.AppendLine("       0 AS VL_CSLL_RETIDO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_DESCONTO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_DESCONTO_ITENS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_FRETE,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_FRETEAP, 0)) AS VL_FRETEAP,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_FRETE_FOB,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS_SUBST AS VL_ICMS_SUBST,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_II, 0)) AS VL_II,");
            Sql.AppendLine("       0 AS VL_INSS,");
            Sql.AppendLine("       0 AS VL_INSS_RETIDO,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_IOF, 0)) AS VL_IOF,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IPI,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IRRF,");
            Sql.AppendLine("       0 AS VL_IRRF_RETIDO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ISS,");
            // MAX rather than SUM, because after the join the single services row is repeated on
            // every item row. With 3 items and 12 of ISS retained, SUM would give 36 and MAX gives
            // 12. When no services row exists, ISNULL turns it into 0.
            Sql.AppendLine("       MAX(ISNULL(SERVICOS.VL_ISS_RETIDO, 0)) AS VL_ISS_RETIDO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_PIS,");
            Sql.AppendLine("       0 AS VL_PIS_RETIDO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_PRODUTOS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_SEGURO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_SERVICOS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_TOTAL,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_OUTRAS,");
            // VL_FUNRURAL and VL_SENAR are summed over the items, so the invoice stays one row.
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_FUNRURAL, 0)) AS VL_FUNRURAL,");
            Sql.AppendLine("       SUM(ISNULL(ITENS.VL_SENAR, 0)) AS VL_SENAR,");
            // Items are summed but the services total is added once through MAX. For example,
            // items of 100 and 50 plus services of 30 give 180.
            Sql.AppendLine("       (SUM(ISNULL(ITENS.VL_TOTAL, 0)) + MAX(ISNULL(SERVICOS.VL_TOTAL, 0))) AS VL_PRODUTOS_SERVICOS, ");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS_DESONERADO, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_FCP_ST,0)) AS VL_FCP_ST, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS, ");
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_DESCONTO_ITEM,0)) AS VL_DESCONTO_ITEM, ");
            // Average cost is multiplied by quantity per item before summing. Two units at 7.5
            // plus one at 4 give 19. If either factor is NULL the product is NULL and ISNULL
            // counts that item as 0.
            Sql.AppendLine("	     SUM(ISNULL(ITENS.VL_CUSTO_MEDIO * ITENS.NR_QUANTIDADE, 0)) AS VL_CUSTO_MEDIO, ");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_BASE_CBS,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_CBS,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_BASE_IBS_MUNICIPAL,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_IBS_MUNICIPAL,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_BASE_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_IMPOSTO_SELETIVO,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_BASE_IBS_ESTADUAL,");
            Sql.AppendLine("	     NOTAS_FATURAMENTO.VL_IBS_ESTADUAL");
            Sql.AppendLine("  FROM dbo.TBL_NOTAS_EMITIDAS NOTAS_FATURAMENTO");
            // The LEFT JOIN keeps the invoice when it has no items, and the ISNULL-wrapped sums
            // then yield 0.
            Sql.AppendLine("  LEFT JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS ITENS");
            Sql.AppendLine("    ON NOTAS_FATURAMENTO.CD_NOTA = ITENS.CD_NOTA");
            Sql.AppendLine("  LEFT JOIN (SELECT CD_NOTA,");
            Sql.AppendLine("                    SUM(ISNULL(VL_ISS_RETIDO, 0)) AS VL_ISS_RETIDO,");
            Sql.AppendLine("                    SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
            Sql.AppendLine("               FROM dbo.TBL_NOTAS_EMITIDAS_SERVICOS");
            Sql.AppendLine("              GROUP BY CD_NOTA) SERVICOS");
            Sql.AppendLine("    ON NOTAS_FATURAMENTO.CD_NOTA = SERVICOS.CD_NOTA ");
            // The invoice code is written into the text as an integer literal. An unknown code
            // returns no rows.
            Sql.AppendLine($"WHERE NOTAS_FATURAMENTO.CD_NOTA = {_codigoLancamento}");
            // All these columns come from the same single invoice row, so grouping by them yields
            // exactly one group.
            Sql.AppendLine(" GROUP BY NOTAS_FATURAMENTO.CD_TABELA_CONTABIL,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_ICMS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_ICMS_SUBST,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_IPI,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_COFINS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_DESCONTO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_DESCONTO_ITENS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_FRETE,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_FRETE_FOB,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS_SUBST,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IPI,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IRRF,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ISS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_PIS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_PRODUTOS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_SEGURO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_SERVICOS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_TOTAL, ");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_OUTRAS, ");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_ICMS_DESONERADO, ");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_CBS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_CBS,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_IBS_MUNICIPAL,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IBS_MUNICIPAL,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_IMPOSTO_SELETIVO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IMPOSTO_SELETIVO,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_BASE_IBS_ESTADUAL,");
            Sql.AppendLine("       NOTAS_FATURAMENTO.VL_IBS_ESTADUAL");

            return Sql.ToString();
        }
    }
}
