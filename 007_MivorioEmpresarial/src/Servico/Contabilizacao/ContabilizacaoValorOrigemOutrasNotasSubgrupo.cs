/*
 * Builds the SQL that reads an issued note's item and service amounts for accounting, taking the
 * account from each material's subgroup. ObterSqlLancamentoOrigem chooses the subgroup column from
 * the payment code and _tipoContaContabil. It unions an items SELECT with a services SELECT, both
 * filtered on CD_NOTA equal to _codigoLancamento and extended by the base-class join text. Each
 * branch returns one row per subgroup. Compared with the per-material query, the items branch also
 * zeroes VL_FRETEAP, VL_FCP_ICMS, VL_FCP_ST and VL_ISENTAS_ICMS.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed internal class ContabilizacaoValorOrigemOutrasNotasSubgrupo : ContabilizacaoValorOrigem
    {
        #region Construtores | Destrutores
        public ContabilizacaoValorOrigemOutrasNotasSubgrupo(Enumerador.TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }
        #endregion

        /// <summary>
        /// codigoItem is not read; codigoTipoPagamento only selects the account column.
        /// </summary>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = (int)Enumerador.TipoPagamento.A_Vista)
        {
            string coluna = "";

            // Codes 1 and 2 send a credit to CD_CONTA_CTB_APRAZO, other codes to CD_CONTA_CTB. Any
            // side other than Credito uses CD_CONTA_CONTABIL_DESPESA whatever the code.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            else
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            string sql = "";

            // Columns of the two SELECTs pair by position under this SELECT's names, so a new
            // value needs the same slot in the services SELECT.
            sql += string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", coluna);
            sql += "        SUM(ITENS.VL_ADUANEIRO) AS VL_ADUANEIRO,";
            sql += "        SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ";
            sql += "        SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ";
            sql += "        SUM(ITENS.VL_BASE_II) AS VL_BASE_II, ";
            sql += "        SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ";
            sql += "        SUM(ITENS.VL_ICMS) AS VL_ICMS, ";
            sql += "        SUM(ITENS.VL_ICMS_DESONERADO) AS VL_ICMS_DESONERADO, ";
            sql += "        SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ";
            sql += "        SUM(ITENS.VL_IPI) AS VL_IPI, ";
            sql += "        SUM(ITENS.VL_FRETE) AS VL_FRETE, ";
            // The items branch zeroes freight on note, FRETEAP, CSLL, INSS, IRRF, ISS and all
            // retained values, summing only the product taxes and freight kept below.
            sql += "        0 AS VL_FRETEAP, ";
            sql += "        0 AS VL_FRETENF, ";
            sql += "        SUM(ITENS.VL_FRETE_FOB) AS VL_FRETE_FOB, ";
            sql += "        SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ";
            sql += "        SUM(ITENS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO, ";
            sql += "        SUM(ITENS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ";
            sql += "        SUM(ITENS.VL_COFINS) AS VL_COFINS, ";
            sql += "        0 AS VL_CSLL, ";
            sql += "        0 AS VL_INSS, ";
            sql += "        0 AS VL_IRRF, ";
            sql += "        0 AS VL_ISS, ";
            sql += "        SUM(ITENS.VL_PIS) AS VL_PIS, ";
            sql += "        SUM(ITENS.VL_II) AS VL_II, ";
            sql += "        SUM(ITENS.VL_IOF) AS VL_IOF, ";
            sql += "        0 AS VL_COFINS_RETIDO, ";
            sql += "        0 AS VL_CSLL_RETIDO, ";
            sql += "        0 AS VL_INSS_RETIDO, ";
            sql += "        0 AS VL_IRRF_RETIDO, ";
            sql += "        0 AS VL_ISS_RETIDO, ";
            sql += "        0 AS VL_PIS_RETIDO, ";
            // ITENS.VL_TOTAL fills VL_PRODUTOS and VL_TOTAL. Example: items in subgroup 7
            // totalling 80 and 20 give one row with VL_PRODUTOS 100 and VL_TOTAL 100, while
            // services fill VL_SERVICOS instead.
            sql += "        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ";
            sql += "        0 AS VL_SERVICOS, ";
            sql += "        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ";
            sql += "        0 AS VL_FCP_ICMS, ";
            sql += "        0 AS VL_FCP_ST, ";
            sql += "        0 AS VL_DESPESAS_ACESSORIAS, ";
            sql += "        0 AS VL_ISENTAS_ICMS, ";
            sql += "        0 AS VL_CUSTO_MEDIO, ";
            sql += "        SUM(ITENS.VL_OUTRAS) AS VL_OUTRAS";

            sql += "   FROM dbo.TBL_NOTAS_EMITIDAS_ITENS ITENS WITH (NOLOCK) ";

            sql += "   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ";
            sql += "     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ";

            // An item counts only if its material has a subgroup and that subgroup is not NULL in
            // the chosen column; otherwise the inner join drops it.
            sql += "   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ";
            sql += "     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ";
            sql += string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", coluna);

            sql += "   JOIN dbo.TBL_NOTAS_EMITIDAS NOTA WITH (NOLOCK) " + System.Environment.NewLine;
            sql += "   ON NOTA.CD_NOTA = ITENS.CD_NOTA" + System.Environment.NewLine;
            // The base-class join text, built for the ITENS and NOTA aliases, is placed after the
            // note join and before the WHERE.
            sql += ObterSqlJoinNaturezaEstoque("ITENS", "NOTA");

            sql += string.Format(" WHERE ITENS.CD_NOTA = {0} ", _codigoLancamento);

            // One row per subgroup; subgroups sharing an account still yield separate rows with
            // equal CD_CONTA_CONTABIL.
            sql += "  GROUP BY SUBGRUPO.CD_SUBGRUPO, ";
            sql += string.Format("       SUBGRUPO.{0} ", coluna);

            // UNION ALL keeps both branches' rows unmerged, so a subgroup with items and services
            // appears twice.
            sql += "  UNION ALL ";

            sql += string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", coluna);
            sql += "        0 AS VL_ADUANEIRO,";
            sql += "        0 AS VL_BASE_ICMS, ";
            sql += "        0 AS VL_BASE_ICMS_SUBST, ";
            sql += "        0 AS VL_BASE_II, ";
            sql += "        0 AS VL_BASE_IPI, ";
            sql += "        0 AS VL_ICMS, ";
            sql += "        0 AS VL_ICMS_DESONERADO, ";
            sql += "        0 AS VL_ICMS_SUBST, ";
            sql += "        0 AS VL_IPI, ";
            sql += "        0 AS VL_FRETE,";
            sql += "        0 AS VL_FRETEAP, ";
            sql += "        0 AS VL_FRETE_FOB, ";
            sql += "        0 AS VL_SEGURO, ";
            sql += "        0 AS VL_FRETENF, ";
            sql += "        0 AS VL_DESCONTO_RATEADO, ";
            sql += "        0 AS VL_DESCONTO_ITEM, ";
            // The services branch sums COFINS, INSS, IRRF, ISS, PIS and ISS_RETIDO, and
            // SERVICOS.VL_TOTAL fills VL_SERVICOS and VL_TOTAL.
            sql += "        SUM(SERVICOS.VL_COFINS) AS VL_COFINS, ";
            sql += "        0 AS VL_CSLL, ";
            sql += "        SUM(SERVICOS.VL_INSS) AS VL_INSS, ";
            sql += "        SUM(SERVICOS.VL_IRRF) AS VL_IRRF, ";
            sql += "        SUM(SERVICOS.VL_ISS) AS VL_ISS, ";
            sql += "        SUM(SERVICOS.VL_PIS) AS VL_PIS, ";
            sql += "        0 AS VL_II, ";
            sql += "        0 AS VL_IOF, ";
            sql += "        0 AS VL_COFINS_RETIDO, ";
            sql += "        0 AS VL_CSLL_RETIDO, ";
            sql += "        0 AS VL_INSS_RETIDO, ";
            sql += "        0 AS VL_IRRF_RETIDO, ";
            sql += "        SUM(SERVICOS.VL_ISS_RETIDO) AS VL_ISS_RETIDO, ";
            sql += "        0 AS VL_PIS_RETIDO, ";
            sql += "        0 AS VL_PRODUTOS, ";
            sql += "        SUM(SERVICOS.VL_TOTAL) AS VL_SERVICOS, ";
            sql += "        SUM(SERVICOS.VL_TOTAL) AS VL_TOTAL, ";
            sql += "        0 AS VL_FCP_ICMS, ";
            sql += "        0 AS VL_FCP_ST, ";
            sql += "        0 AS VL_DESPESAS_ACESSORIAS, ";
            sql += "        0 AS VL_ISENTAS_ICMS, ";
            sql += "        0 AS VL_CUSTO_MEDIO, ";
            sql += "        0 AS VL_OUTRAS";

            sql += "   FROM dbo.TBL_NOTAS_EMITIDAS_SERVICOS SERVICOS WITH (NOLOCK) ";

            sql += "   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ";
            // A service reaches a subgroup through the materials table, so it needs both a
            // material row matching CD_SERVICO and a subgroup with a non-NULL account.
            sql += "     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ";

            sql += "   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH (NOLOCK) ";
            sql += "     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ";
            sql += string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", coluna);

            sql += "   JOIN dbo.TBL_NOTAS_EMITIDAS NOTA WITH (NOLOCK) " + System.Environment.NewLine;
            sql += "   ON NOTA.CD_NOTA = SERVICOS.CD_NOTA" + System.Environment.NewLine;
            // The same join text is built for the SERVICOS alias.
            sql += ObterSqlJoinNaturezaEstoque("SERVICOS", "NOTA");

            sql += string.Format(" WHERE SERVICOS.CD_NOTA = {0} ", _codigoLancamento);

            sql += "  GROUP BY SUBGRUPO.CD_SUBGRUPO, ";
            sql += string.Format("       SUBGRUPO.{0} ", coluna);

            return sql;
        }
    }
}
