/*
 * Sums the fiscal values of one issued note per accounting table, merging its goods items and its
 * service lines. An inner UNION ALL produces partial sums per table from TBL_NOTAS_EMITIDAS_ITENS
 * and TBL_NOTAS_EMITIDAS_SERVICOS, and each branch zeroes the columns that do not apply to it. The
 * outer query adds the two branches together and attaches header values from TBL_NOTAS_EMITIDAS.
 * The class only supplies ObterSqlLancamento; its constructor hands every argument to
 * ContabilizacaoValor unchanged.
 */
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOutrasNotasNaturezaEstoque : ContabilizacaoValor
    {
        #region Construtores
        public ContabilizacaoValorOutrasNotasNaturezaEstoque(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela) { }
        #endregion

        #region Methods
        /// <summary>
        /// The result has one row per CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA reachable from
        /// the note, exposed as CD_TABELA_CONTABIL. Append adds no separator, so every fragment
        /// starts with spaces or a tab; a fragment without leading whitespace would run into the
        /// previous keyword or name.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            StringBuilder comando = new StringBuilder();
            comando.Append("SELECT PRODUTOS_SERVICOS.CD_TABELA_CONTABIL, ");
            // Each outer SUM adds the goods and services partials of one table. A column that one
            // branch does not fill arrives as 0, so the sum equals the other branch's value.
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ADUANEIRO) AS VL_ADUANEIRO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_BASE_ICMS) AS VL_BASE_ICMS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST,");
            // The import-tax base is emitted as a constant zero, not summed from the branches.
            comando.Append("       0 AS VL_BASE_II,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_BASE_IPI) AS VL_BASE_IPI,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_COFINS) AS VL_COFINS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_COFINS_RETIDO) AS VL_COFINS_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_CSLL) AS VL_CSLL,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_CSLL_RETIDO) AS VL_CSLL_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_FRETE) AS VL_FRETE,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_FRETEAP) AS VL_FRETEAP,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_FRETE_FOB) AS VL_FRETE_FOB,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ICMS) AS VL_ICMS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ICMS_SUBST) AS VL_ICMS_SUBST,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ICMS_DESONERADO) AS VL_ICMS_DESONERADO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_II) AS VL_II,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_INSS) AS VL_INSS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_INSS_RETIDO) AS VL_INSS_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_IOF) AS VL_IOF,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_IPI) AS VL_IPI,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_IRRF) AS VL_IRRF,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_IRRF_RETIDO) AS VL_IRRF_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ISS) AS VL_ISS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_ISS_RETIDO) AS VL_ISS_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_PIS) AS VL_PIS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_PIS_RETIDO) AS VL_PIS_RETIDO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_PRODUTOS) AS VL_PRODUTOS,");
            // Products and services are summed separately and then added. With items totalling 100
            // and services totalling 40, VL_PRODUTOS is 100, VL_SERVICOS is 40, and both this
            // column and VL_TOTAL are 140.
            comando.Append("       (SUM(PRODUTOS_SERVICOS.VL_PRODUTOS) + SUM(PRODUTOS_SERVICOS.VL_SERVICOS)) AS VL_PRODUTOS_SERVICOS, ");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_SEGURO) AS VL_SEGURO,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_SERVICOS) AS VL_SERVICOS,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_TOTAL) AS VL_TOTAL,");
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_DESPESAS_ACESSORIAS) AS VL_DESPESAS_ACESSORIAS,");
            // Sums the per-branch cost totals; the services branch contributes 0.
            comando.Append("       SUM(PRODUTOS_SERVICOS.VL_CUSTO_MEDIO) AS VL_CUSTO_MEDIO,     ");
            // VL_OUTRAS and VL_FCP_ST come from the note header, not from the branches. Because
            // they are in the outer GROUP BY, each table row repeats the header value instead of
            // adding it up.
            comando.Append("       VL_OUTRAS,");
            comando.Append("       VL_FCP_ST,");
            //IBS E CBS
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_BASE_CBS) AS VL_BASE_CBS,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_CBS) AS VL_CBS,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            comando.Append("\t      SUM(PRODUTOS_SERVICOS.VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");
            // UNION ALL matches columns by position, so both branches must list the same columns
            // in the same order. The names come from the first branch.
            comando.Append("  FROM ( ");
            // Goods branch: sums item values per note and per multiple accounting table of the
            // item's CME.
            comando.Append("           SELECT CD_NOTA, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA AS CD_TABELA_CONTABIL,");
            comando.Append("                  SUM(VL_ADUANEIRO) AS VL_ADUANEIRO,");
            comando.Append("                  SUM(VL_BASE_ICMS) AS VL_BASE_ICMS,");
            comando.Append("                  SUM(VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST,");
            comando.Append("                  SUM(VL_BASE_IPI) AS VL_BASE_IPI,");
            comando.Append("                  SUM(VL_ICMS) AS VL_ICMS,");
            comando.Append("                  SUM(VL_ICMS_DESONERADO) AS VL_ICMS_DESONERADO,");
            // ICMS substitution and its FCP are merged into one figure; an item with 12 of
            // substitution and 2 of FCP yields 14 here.
            comando.Append("                  SUM(VL_ICMS_SUBST + VL_FCP_ST) AS VL_ICMS_SUBST,");
            comando.Append("                  SUM(VL_IPI) AS VL_IPI,");
            comando.Append("                  SUM(VL_FRETE) AS VL_FRETE,");
            comando.Append("                  SUM(VL_FRETEAP) AS VL_FRETEAP,");
            comando.Append("                  SUM(VL_FRETE_FOB) AS VL_FRETE_FOB,");
            comando.Append("                  SUM(VL_SEGURO) AS VL_SEGURO,");
            comando.Append("                  SUM(VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO,");
            comando.Append("                  SUM(VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM,");
            comando.Append("                  SUM(VL_COFINS) AS VL_COFINS,");
            // Columns that are not taken from items are constant zeros, which keeps the column
            // list aligned with the services branch.
            comando.Append("                  0 AS VL_CSLL,");
            comando.Append("                  0 AS VL_INSS,");
            comando.Append("                  0 AS VL_IRRF,");
            comando.Append("                  SUM(VL_ISS) AS VL_ISS,");
            comando.Append("                  SUM(VL_PIS) AS VL_PIS,");
            comando.Append("                  SUM(VL_II) AS VL_II,");
            comando.Append("                  SUM(VL_IOF) AS VL_IOF,");
            comando.Append("                  0 AS VL_COFINS_RETIDO,");
            comando.Append("                  0 AS VL_CSLL_RETIDO,");
            comando.Append("                  0 AS VL_INSS_RETIDO,");
            comando.Append("                  0 AS VL_IRRF_RETIDO,");
            comando.Append("                  0 AS VL_ISS_RETIDO,");
            comando.Append("                  0 AS VL_PIS_RETIDO,");
            // Item totals count as products, while the services branch fills VL_SERVICOS instead,
            // so the outer sums keep the two apart.
            comando.Append("                  SUM(VL_TOTAL) AS VL_PRODUTOS,");
            comando.Append("                  0 AS VL_SERVICOS,");
            comando.Append("                  SUM(VL_TOTAL) AS VL_TOTAL,");
            comando.Append("                  0 AS VL_DESPESAS_ACESSORIAS , ");
            // Average cost is per unit, so it is multiplied by quantity before summing; a cost of
            // 2.5 times a quantity of 4 adds 10 for that item.
            comando.Append("                  SUM(VL_CUSTO_MEDIO * NR_QUANTIDADE) AS VL_CUSTO_MEDIO,");

            //IBS E CBS
            comando.Append("\t                  SUM(VL_BASE_CBS) AS VL_BASE_CBS,");
            comando.Append("\t                  SUM(VL_CBS) AS VL_CBS,");
            comando.Append("\t                  SUM(VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            comando.Append("\t                  SUM(VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            comando.Append("\t                  SUM(VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            comando.Append("\t                  SUM(VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            comando.Append("\t                  SUM(VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            comando.Append("\t                  SUM(VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");

            // Items reach the rule through inner joins, so an item without a CME, or whose CME has
            // no matching rule, contributes nothing.
            comando.Append("             FROM dbo.TBL_NOTAS_EMITIDAS_ITENS NOTAS_EMITIDAS_ITENS WITH (NOLOCK)");
            comando.Append("             JOIN dbo.TBL_CME CME WITH (NOLOCK)");
            comando.Append("               ON NOTAS_EMITIDAS_ITENS.CD_CME = CME.CD_CME");
            comando.Append("             JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK)");
            comando.Append("               ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");
            // Only rules that name a multiple accounting table and whose CD_FILIAL equals dw take
            // part in the join.
            comando.Append(string.Format(@"              AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL AND CME_CONTABILIZACAO.CD_FILIAL = {0}", dw));
            // The entry code is used as the note code and formatted directly into the text.
            comando.Append(string.Format(@"           WHERE NOTAS_EMITIDAS_ITENS.CD_NOTA = {0} ", _codigoLancamento));
            // The tax-reform columns are also grouping keys here, so items with differing values
            // in them give separate rows. The outer GROUP BY then adds those rows back together.
            comando.Append("            GROUP BY CD_NOTA, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA,");
            //IBS E CBS
            comando.Append("\t                  VL_BASE_CBS,");
            comando.Append("\t                  VL_CBS,");
            comando.Append("\t                  VL_BASE_IBS_MUNICIPAL,");
            comando.Append("\t                  VL_IBS_MUNICIPAL,");
            comando.Append("\t                  VL_BASE_IMPOSTO_SELETIVO,");
            comando.Append("\t                  VL_IMPOSTO_SELETIVO,");
            comando.Append("\t                  VL_BASE_IBS_ESTADUAL,");
            comando.Append("\t                  VL_IBS_ESTADUAL");

            // UNION ALL keeps duplicate rows, so a goods row and a services row for the same table
            // both survive and are added by the outer query.
            comando.Append("            UNION ALL ");
            // Services branch: it has the same columns in the same order, with goods-only values
            // such as ICMS, IPI, freight and discounts set to zero.
            comando.Append("           SELECT CD_NOTA, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA AS CD_TABELA_CONTABIL,");
            comando.Append("                  0 AS VL_ADUANEIRO,");
            comando.Append("                  0 AS VL_BASE_ICMS,");
            comando.Append("                  0 AS VL_BASE_ICMS_SUBST,");
            comando.Append("                  0 AS VL_BASE_IPI,");
            comando.Append("                  0 AS VL_ICMS,");
            comando.Append("                  0 AS VL_ICMS_DESONERADO,");
            comando.Append("                  0 AS VL_ICMS_SUBST,");
            comando.Append("                  0 AS VL_IPI,");
            comando.Append("                  0 AS VL_FRETE,");
            comando.Append("                  0 AS VL_FRETEAP,");
            comando.Append("                  0 AS VL_FRETE_FOB,");
            comando.Append("                  0 AS VL_SEGURO,");
            comando.Append("                  0 AS VL_DESCONTO_RATEADO,");
            comando.Append("                  0 AS VL_DESCONTO_ITEM,");
            comando.Append("                  SUM(VL_COFINS) AS VL_COFINS,");
            comando.Append("                  0 AS VL_CSLL,");
            // INSS and IRRF are read only from service lines; the goods branch reports them as
            // zero.
            comando.Append("                  SUM(VL_INSS) AS VL_INSS,");
            comando.Append("                  SUM(VL_IRRF) AS VL_IRRF,");
            comando.Append("                  SUM(VL_ISS) AS VL_ISS,");
            comando.Append("                  SUM(VL_PIS) AS VL_PIS,");
            comando.Append("                  0 AS VL_II,");
            comando.Append("                  0 AS VL_IOF,");
            comando.Append("                  0 AS VL_COFINS_RETIDO,");
            comando.Append("                  0 AS VL_CSLL_RETIDO,");
            comando.Append("                  0 AS VL_INSS_RETIDO,");
            comando.Append("                  0 AS VL_IRRF_RETIDO,");
            // ISS withholding is the only withheld amount read from data; every other withheld
            // column is zero in both branches.
            comando.Append("                  SUM(VL_ISS_RETIDO) AS VL_ISS_RETIDO,");
            comando.Append("                  0 AS VL_PIS_RETIDO,");
            comando.Append("                  0 AS VL_PRODUTOS,");
            // Service totals go to VL_SERVICOS and VL_TOTAL, leaving VL_PRODUTOS and the average
            // cost at zero.
            comando.Append("                  SUM(VL_TOTAL) AS VL_SERVICOS,");
            comando.Append("                  SUM(VL_TOTAL) AS VL_TOTAL,");
            comando.Append("                  0 AS VL_DESPESAS_ACESSORIAS,");
            comando.Append("                  0 AS VL_CUSTO_MEDIO,");
            //IBS E CBS
            comando.Append("\t                  SUM(VL_BASE_CBS) AS VL_BASE_CBS,");
            comando.Append("\t                  SUM(VL_CBS) AS VL_CBS,");
            comando.Append("\t                  SUM(VL_BASE_IBS_MUNICIPAL) AS VL_BASE_IBS_MUNICIPAL,");
            comando.Append("\t                  SUM(VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,");
            comando.Append("\t                  SUM(VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,");
            comando.Append("\t                  SUM(VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,");
            comando.Append("\t                  SUM(VL_BASE_IBS_ESTADUAL) AS VL_BASE_IBS_ESTADUAL,");
            comando.Append("\t                  SUM(VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL");
            // Service lines follow the same join path through TBL_CME to CME_CONTABILIZACAO, so
            // they are split by table in the same way.
            comando.Append("             FROM dbo.TBL_NOTAS_EMITIDAS_SERVICOS NOTAS_EMITIDAS_SERVICOS WITH (NOLOCK)");
            comando.Append("             JOIN dbo.TBL_CME CME WITH (NOLOCK)");
            comando.Append("               ON NOTAS_EMITIDAS_SERVICOS.CD_CME = CME.CD_CME");
            comando.Append("             JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK)");
            comando.Append("               ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME");
            comando.Append(@"              AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL");
            // In this branch the CD_FILIAL filter sits in WHERE rather than in the join; with
            // inner joins both placements select the same rows.
            comando.Append(string.Format(@"           WHERE NOTAS_EMITIDAS_SERVICOS.CD_NOTA = {0} AND CME_CONTABILIZACAO.CD_FILIAL = {1} ", _codigoLancamento, dw));
            comando.Append("            GROUP BY CD_NOTA, CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA,");
            //IBS E CBS
            comando.Append("\t                  VL_BASE_CBS,");
            comando.Append("\t                  VL_CBS,");
            comando.Append("\t                  VL_BASE_IBS_MUNICIPAL,");
            comando.Append("\t                  VL_IBS_MUNICIPAL,");
            comando.Append("\t                  VL_BASE_IMPOSTO_SELETIVO,");
            comando.Append("\t                  VL_IMPOSTO_SELETIVO,");
            comando.Append("\t                  VL_BASE_IBS_ESTADUAL,");
            comando.Append("\t                  VL_IBS_ESTADUAL");

            // Branch rows join TBL_NOTAS_EMITIDAS on CD_NOTA to bring in VL_OUTRAS and VL_FCP_ST.
            comando.Append("       ) AS PRODUTOS_SERVICOS");
            comando.Append("  JOIN dbo.TBL_NOTAS_EMITIDAS NOTAS_EMITIDAS WITH (NOLOCK)");
            comando.Append("    ON PRODUTOS_SERVICOS.CD_NOTA = NOTAS_EMITIDAS.CD_NOTA");
            // Grouping by table code merges a table's goods row and services row into one. For
            // example, a goods row of 100 and a services row of 40 for table 9 become one row with
            // VL_TOTAL 140.
            comando.Append(" GROUP BY NOTAS_EMITIDAS.CD_NOTA,");
            comando.Append("       PRODUTOS_SERVICOS.CD_TABELA_CONTABIL, NOTAS_EMITIDAS.VL_OUTRAS, NOTAS_EMITIDAS.VL_FCP_ST");

            return comando.ToString();
        }
        #endregion
    }
}
