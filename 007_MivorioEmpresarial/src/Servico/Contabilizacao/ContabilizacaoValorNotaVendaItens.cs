/*
 * Builds the SQL that reads one billing note's accounting values, one result row per group of its
 * product items or service lines. The constructor passes every argument to ContabilizacaoValor,
 * which holds _codigoLancamento. ObterSqlLancamento overrides a base-class hook and returns the
 * query as text; it does not run it. The query has two SELECT branches joined by UNION ALL, with
 * the same column list in the same order, so each row can be read the same way whatever its
 * source.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
	/// <summary>
	/// Its only behaviour of its own is the query text; the state it reads, _codigoLancamento,
	/// comes from the base class.
	/// </summary>
	internal sealed class ContabilizacaoValorNotaVendaItens : ContabilizacaoValor
	{
		/// <summary>
		/// Adds no state of its own. codigoLancamento is kept by the base and later written into
		/// both WHERE clauses of the query.
		/// </summary>
		public ContabilizacaoValorNotaVendaItens(Int32 codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, Int32 codigoFilial, Int32 numeroParcela)
			: base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
		{ }

		/// <summary>
		/// Builds the text line by line with AppendLine, so each fragment ends in a line break and
		/// fragments never run together. The same value is interpolated into both branches, so both
		/// read the same note.
		/// </summary>
		protected override String ObterSqlLancamento(Int32 codigoItem = 0)
		{
			var retorno = new StringBuilder();

			// In this branch, columns summed without ISNULL give NULL when every value in the
			// group is NULL, while the ISNULL ones give 0.
			retorno.AppendLine("SELECT ITENS.CD_TABELA_CONTABIL, ");
			// A constant 0 fills each column that has no source in this branch. UNION ALL pairs
			// columns by position, and the first branch supplies the names, so a new column must
			// go in the same place in both branches.
			retorno.AppendLine("       0 AS VL_ADUANEIRO,");
			retorno.AppendLine("       SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
			retorno.AppendLine("       SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
			retorno.AppendLine("       SUM(ISNULL(ITENS.VL_BASE_II, 0)) AS VL_BASE_II, ");
			retorno.AppendLine("       SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
			retorno.AppendLine("       SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
			retorno.AppendLine("       0 AS VL_COFINS_RETIDO, ");
			retorno.AppendLine("       0 AS VL_CSLL_RETIDO, ");
			retorno.AppendLine("       SUM(ITENS.VL_FRETE) AS VL_FRETE, ");
			retorno.AppendLine("       0 AS VL_FRETEAP,");
			retorno.AppendLine("       SUM(ITENS.VL_FRETE_FOB) AS VL_FRETE_FOB, ");
			retorno.AppendLine("       SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
			retorno.AppendLine("       SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
			retorno.AppendLine("       SUM(ISNULL(ITENS.VL_II, 0)) AS VL_II, ");
			retorno.AppendLine("       0 AS VL_INSS_RETIDO, ");
			retorno.AppendLine("       0 AS VL_IOF,");
			retorno.AppendLine("       SUM(ITENS.VL_IPI) AS VL_IPI, ");
			retorno.AppendLine("       SUM(ITENS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
			retorno.AppendLine("       0 AS VL_ISS_RETIDO, ");
			retorno.AppendLine("       SUM(ITENS.VL_PIS) AS VL_PIS, ");
			retorno.AppendLine("       0 AS VL_PIS_RETIDO, ");
			// VL_PRODUTOS and VL_TOTAL carry the same sum here. In the services branch,
			// VL_SERVICOS and VL_TOTAL do, so a reader can tell a product row from a service row.
			retorno.AppendLine("       SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ");
			retorno.AppendLine("       SUM(ITENS.VL_OUTRAS) AS VL_OUTRAS, ");
			retorno.AppendLine("       SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
			retorno.AppendLine("       0 AS VL_SERVICOS, ");
			retorno.AppendLine("       SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
			retorno.AppendLine("       (SUM(ISNULL(ITENS.VL_TOTAL, 0))) AS VL_PRODUTOS_SERVICOS, ");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_FCP_ST,0)) AS VL_FCP_ST, ");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_FCP_ICMS,0)) AS VL_FCP_ICMS, ");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_ISENTAS_ICMS ,0)) AS VL_ISENTAS_ICMS, ");
			// ISNULL covers the product, so a missing cost or quantity makes that item add 0. For
			// example, cost 2.5 and quantity 4 add 10, and cost NULL adds 0.
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_CUSTO_MEDIO * ITENS.NR_QUANTIDADE, 0)) AS VL_CUSTO_MEDIO, ");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_DESCONTO_ITEM, 0)) AS VL_DESCONTO_ITEM, ");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_DESCONTO_RATEADO, 0)) AS VL_DESCONTO_RATEADO,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_BASE_CBS, 0)) AS VL_BASE_CBS,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_CBS, 0)) AS VL_CBS,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_BASE_IBS_MUNICIPAL, 0)) AS VL_BASE_IBS_MUNICIPAL,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_IBS_MUNICIPAL, 0)) AS VL_IBS_MUNICIPAL,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_BASE_IMPOSTO_SELETIVO, 0)) AS VL_BASE_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_IMPOSTO_SELETIVO, 0)) AS VL_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_BASE_IBS_ESTADUAL, 0)) AS VL_BASE_IBS_ESTADUAL,");
			retorno.AppendLine("\t     SUM(ISNULL(ITENS.VL_IBS_ESTADUAL, 0)) AS VL_IBS_ESTADUAL");
			retorno.AppendLine("  FROM dbo.TBL_NOTAS_FATURAMENTO NOTAS_FATURAMENTO ");
			// With LEFT JOIN, a note that has no items still gives one row here, with a NULL
			// CD_TABELA_CONTABIL and NULL or 0 values. A code that matches no note gives no row
			// from this branch.
			retorno.AppendLine("  LEFT JOIN dbo.TBL_NOTAS_FATURAMENTO_ITENS ITENS ");
			retorno.AppendLine("    ON NOTAS_FATURAMENTO.CD_LANCAMENTO = ITENS.CD_LANCAMENTO ");
			retorno.AppendLine($"WHERE NOTAS_FATURAMENTO.CD_LANCAMENTO =  {_codigoLancamento}");
			// Grouping is by the table plus many value columns, so only items that match in all of
			// them merge. For example, two table-10 items with equal grouped values and VL_TOTAL
			// 50 each give one row with VL_TOTAL 100. If one grouped value differs, they stay two
			// rows of 50.
			retorno.AppendLine(" GROUP BY ITENS.CD_TABELA_CONTABIL, ");
			retorno.AppendLine("       ITENS.VL_BASE_ICMS, ");
			retorno.AppendLine("       ITENS.VL_BASE_ICMS_SUBST, ");
			retorno.AppendLine("       ITENS.VL_BASE_IPI, ");
			retorno.AppendLine("       ITENS.VL_COFINS, ");
			retorno.AppendLine("       ITENS.VL_FRETE, ");
			retorno.AppendLine("       ITENS.VL_FRETE_FOB, ");
			retorno.AppendLine("       ITENS.VL_ICMS, ");
			retorno.AppendLine("       ITENS.VL_ICMS_SUBST, ");
			retorno.AppendLine("       ITENS.VL_IPI, ");
			retorno.AppendLine("       ITENS.VL_IRRF_RETIDO, ");
			retorno.AppendLine("       ITENS.VL_PIS, ");
			retorno.AppendLine("       ITENS.VL_TOTAL,");
			retorno.AppendLine("       ITENS.VL_OUTRAS, ");
			// VL_ICMS_DESONERADO and VL_UNITARIO are not selected, but they still split groups.
			// Items that differ only in unit price stay separate rows.
			retorno.AppendLine("       ITENS.VL_ICMS_DESONERADO, ");
			retorno.AppendLine("       ITENS.VL_DESCONTO_ITEM, ");
			retorno.AppendLine("       ITENS.VL_UNITARIO, ");
			retorno.AppendLine("       ITENS.VL_SEGURO,");
			retorno.AppendLine("       ITENS.VL_BASE_CBS,");
			retorno.AppendLine("\t       ITENS.VL_CBS,");
			retorno.AppendLine("\t       ITENS.VL_BASE_IBS_MUNICIPAL,");
			retorno.AppendLine("\t       ITENS.VL_IBS_MUNICIPAL,");
			retorno.AppendLine("\t       ITENS.VL_BASE_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t       ITENS.VL_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t       ITENS.VL_BASE_IBS_ESTADUAL,");
			retorno.AppendLine("\t       ITENS.VL_IBS_ESTADUAL");
			// UNION ALL keeps every row from both branches, even rows that are identical in every
			// column, so equal groups are all posted.
			retorno.AppendLine("UNION ALL");
			// Builds service lines the same way, with zeros where products have values (ICMS, IPI,
			// freight) and real sums for the withheld amounts.
			retorno.AppendLine("SELECT SERVICOS.CD_TABELA_CONTABIL, ");
			retorno.AppendLine("       0 AS VL_ADUANEIRO,");
			retorno.AppendLine("       0 AS VL_BASE_ICMS, ");
			retorno.AppendLine("       0 AS VL_BASE_ICMS_SUBST, ");
			retorno.AppendLine("       0 AS VL_BASE_II, ");
			retorno.AppendLine("       0 AS VL_BASE_IPI, ");
			// VL_COFINS, VL_IRRF_RETIDO and VL_PIS are summed without ISNULL, so an all-NULL group
			// gives NULL for them. The withheld columns with ISNULL give 0.
			retorno.AppendLine("       SUM(SERVICOS.VL_COFINS) AS VL_COFINS, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_COFINS_RETIDO, 0)) AS VL_COFINS_RETIDO, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_CSLL_RETIDO, 0)) AS VL_CSLL_RETIDO, ");
			retorno.AppendLine("       0 AS VL_FRETE, ");
			retorno.AppendLine("       0 AS VL_FRETEAP,");
			retorno.AppendLine("       0 AS VL_FRETE_FOB, ");
			retorno.AppendLine("       0 AS VL_ICMS, ");
			retorno.AppendLine("       0 AS VL_ICMS_SUBST, ");
			retorno.AppendLine("       0 AS VL_II, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_INSS_RETIDO, 0)) AS VL_INSS_RETIDO, ");
			retorno.AppendLine("       0 AS VL_IOF,");
			retorno.AppendLine("       0 AS VL_IPI, ");
			retorno.AppendLine("       SUM(SERVICOS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_ISS_RETIDO, 0)) AS VL_ISS_RETIDO, ");
			retorno.AppendLine("       SUM(SERVICOS.VL_PIS) AS VL_PIS, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_PIS_RETIDO, 0)) AS VL_PIS_RETIDO, ");
			retorno.AppendLine("       0 AS VL_PRODUTOS, ");
			retorno.AppendLine("       0 AS VL_OUTRAS, ");
			retorno.AppendLine("       0 AS VL_SEGURO, ");
			retorno.AppendLine("       SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ");
			retorno.AppendLine("       SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ");
			retorno.AppendLine("       SUM(ISNULL(SERVICOS.VL_TOTAL, 0)) AS VL_PRODUTOS_SERVICOS, ");
			retorno.AppendLine("\t    0 AS VL_FCP_ST, ");
			retorno.AppendLine("\t    0 AS VL_FCP_ICMS, ");
			retorno.AppendLine("\t    0 AS VL_ISENTAS_ICMS, ");
			retorno.AppendLine("\t    0 AS VL_CUSTO_MEDIO, ");
			retorno.AppendLine("\t    SUM(ISNULL(SERVICOS.VL_DESCONTO_ITEM, 0)) AS VL_DESCONTO_ITEM, ");
			retorno.AppendLine("\t    SUM(ISNULL(SERVICOS.VL_DESCONTO_RATEADO, 0)) AS VL_DESCONTO_RATEADO,");
			retorno.AppendLine("\t    SUM(ISNULL(SERVICOS.VL_BASE_CBS, 0)) AS VL_BASE_CBS,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_CBS, 0)) AS VL_CBS,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_BASE_IBS_MUNICIPAL, 0)) AS VL_BASE_IBS_MUNICIPAL,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_IBS_MUNICIPAL, 0)) AS VL_IBS_MUNICIPAL,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_BASE_IMPOSTO_SELETIVO, 0)) AS VL_BASE_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_IMPOSTO_SELETIVO, 0)) AS VL_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_BASE_IBS_ESTADUAL, 0)) AS VL_BASE_IBS_ESTADUAL,");
			retorno.AppendLine("\t     SUM(ISNULL(SERVICOS.VL_IBS_ESTADUAL, 0)) AS VL_IBS_ESTADUAL");
			// The LEFT JOIN rule of the items branch holds here: a note with no service lines
			// still gives one row, with a NULL table and NULL or 0 values.
			retorno.AppendLine("  FROM dbo.TBL_NOTAS_FATURAMENTO NOTAS_FATURAMENTO");
			retorno.AppendLine("  LEFT JOIN dbo.TBL_NOTAS_FATURAMENTO_SERVICOS SERVICOS ");
			retorno.AppendLine("    ON NOTAS_FATURAMENTO.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO ");
			retorno.AppendLine($"WHERE NOTAS_FATURAMENTO.CD_LANCAMENTO = {_codigoLancamento} ");
			// Only the table, the values shown here and VL_UNITARIO split service groups. Withheld
			// amounts such as VL_ISS_RETIDO are summed within each group.
			retorno.AppendLine(" GROUP BY SERVICOS.CD_TABELA_CONTABIL, ");
			retorno.AppendLine("       SERVICOS.VL_COFINS, ");
			retorno.AppendLine("       SERVICOS.VL_IRRF_RETIDO, ");
			retorno.AppendLine("       SERVICOS.VL_PIS, ");
			retorno.AppendLine("       SERVICOS.VL_TOTAL, ");
			retorno.AppendLine("       SERVICOS.VL_DESCONTO_ITEM, ");
			retorno.AppendLine("       SERVICOS.VL_UNITARIO, ");
			retorno.AppendLine("       SERVICOS.VL_BASE_CBS,");
			retorno.AppendLine("\t       SERVICOS.VL_CBS,");
			retorno.AppendLine("\t       SERVICOS.VL_BASE_IBS_MUNICIPAL,");
			retorno.AppendLine("\t       SERVICOS.VL_IBS_MUNICIPAL,");
			retorno.AppendLine("\t       SERVICOS.VL_BASE_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t       SERVICOS.VL_IMPOSTO_SELETIVO,");
			retorno.AppendLine("\t       SERVICOS.VL_BASE_IBS_ESTADUAL,");
			retorno.AppendLine("\t       SERVICOS.VL_IBS_ESTADUAL");

			// The text ends after the last GROUP BY column, with no ORDER BY. Row order is left to
			// the database.
			return retorno.ToString();
		}
	}
}
