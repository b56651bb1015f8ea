/*
 * Builds the SQL that reads an issued note's item and service amounts for accounting, taking the
 * account from each material's own record. ObterSqlLancamentoOrigem picks the account column from
 * the payment code and _tipoContaContabil. It joins two SELECTs with UNION ALL: note items
 * carrying product taxes, and note services carrying service taxes. Both filter on CD_NOTA equal
 * to _codigoLancamento, add the base-class join text and return one row per material with the same
 * value columns.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed internal class ContabilizacaoValorOrigemOutrasNotasProdutoServico : ContabilizacaoValorOrigem
    {
        #region Construtores | Destrutores
        public ContabilizacaoValorOrigemOutrasNotasProdutoServico(Enumerador.TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }
        #endregion

        /// <summary>
        /// codigoItem is not read; the text depends on codigoTipoPagamento and the base fields
        /// only.
        /// </summary>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = (int)Enumerador.TipoPagamento.A_Vista)
        {
            string coluna = "";

            // Payment codes 1 and 2 make a credit read CD_CONTA_CTB_APRAZO, and other codes read
            // CD_CONTA_CTB. Any side other than Credito reads CD_CONTA_CONTABIL_DESPESA for every
            // code.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            else
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            string sql = "";

            // UNION ALL pairs the two SELECTs' columns by position and keeps this SELECT's names,
            // so each value must sit in the matching slot of the services SELECT.
            sql += string.Format("SELECT MATERIAIS.{0} AS CD_CONTA_CONTABIL, ", coluna);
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
            sql += "        SUM(ITENS.VL_FRETEAP) AS VL_FRETEAP,";
            // The items branch zeroes VL_FRETENF, CSLL, INSS, IRRF, ISS and every retained value,
            // and sums the product taxes such as ICMS, IPI, II, IOF, PIS and COFINS.
            sql += "        0 AS VL_FRETENF,";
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
            sql += "        SUM(ITENS.VL_IOF) AS VL_IOF,";
            sql += "        0 AS VL_COFINS_RETIDO, ";
            sql += "        0 AS VL_CSLL_RETIDO, ";
            sql += "        0 AS VL_INSS_RETIDO, ";
            sql += "        0 AS VL_IRRF_RETIDO, ";
            sql += "        0 AS VL_ISS_RETIDO, ";
            sql += "        0 AS VL_PIS_RETIDO, ";
            // ITENS.VL_TOTAL fills both VL_PRODUTOS and VL_TOTAL, with VL_SERVICOS at zero.
            // Example: items of one material totalling 100 and 50 plus a 30 service give rows
            // VL_PRODUTOS 150/VL_TOTAL 150 and VL_SERVICOS 30/VL_TOTAL 30.
            sql += "        SUM(ITENS.VL_TOTAL) AS VL_PRODUTOS, ";
            sql += "        0 AS VL_SERVICOS, ";
            sql += "        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ";
            sql += "        SUM(ITENS.VL_FCP_ICMS) AS VL_FCP_ICMS, ";
            sql += "        SUM(ITENS.VL_FCP_ST) AS VL_FCP_ST, ";
            sql += "        0 AS VL_DESPESAS_ACESSORIAS, ";
            sql += "        SUM(ITENS.VL_ISENTAS_ICMS) AS VL_ISENTAS_ICMS, ";
            sql += "        0 VL_CUSTO_MEDIO, ";
            sql += "        SUM(ITENS.VL_OUTRAS) AS VL_OUTRAS";

            sql += "   FROM dbo.TBL_NOTAS_EMITIDAS_ITENS ITENS WITH (NOLOCK) ";

            // Items whose material is NULL in the chosen column are excluded by the join and
            // counted nowhere.
            sql += "   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ";
            sql += "     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ";
            sql += string.Format("   AND MATERIAIS.{0} IS NOT NULL ", coluna);

            sql += "   JOIN dbo.TBL_NOTAS_EMITIDAS NOTA WITH (NOLOCK) " + System.Environment.NewLine;
            sql += "   ON NOTA.CD_NOTA = ITENS.CD_NOTA " + System.Environment.NewLine;
            // ObterSqlJoinNaturezaEstoque receives the item and note aliases, and its text lands
            // between the note join and the WHERE.
            sql += ObterSqlJoinNaturezaEstoque("ITENS", "NOTA");

            sql += string.Format(" WHERE ITENS.CD_NOTA = {0} ", _codigoLancamento);

            // Grouping by material code and account gives one row per material, so materials
            // sharing an account still give separate rows.
            sql += "  GROUP BY MATERIAIS.CD_MATERIAL, ";
            sql += string.Format("       MATERIAIS.{0} ", coluna);

            sql += "  UNION ALL ";

            sql += string.Format("SELECT MATERIAIS.{0} AS CD_CONTA_CONTABIL, ", coluna);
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
            sql += "        0 AS VL_FRETENF, ";
            sql += "        0 AS VL_SEGURO, ";
            sql += "        0 AS VL_DESCONTO_RATEADO, ";
            sql += "        0 AS VL_DESCONTO_ITEM, ";
            // The services branch sums COFINS, INSS, IRRF, ISS, PIS and ISS_RETIDO; the other
            // retained values and all product taxes stay zero.
            sql += "        SUM(SERVICOS.VL_COFINS) AS VL_COFINS, ";
            sql += "        0 AS VL_CSLL, ";
            sql += "        SUM(SERVICOS.VL_INSS) AS VL_INSS, ";
            sql += "        SUM(SERVICOS.VL_IRRF) AS VL_IRRF, ";
            sql += "        SUM(SERVICOS.VL_ISS) AS VL_ISS, ";
            sql += "        SUM(SERVICOS.VL_PIS) AS VL_PIS, ";
            sql += "        0 AS VL_II, ";
            sql += "        0 AS VL_IOF,";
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
            sql += "        0 VL_CUSTO_MEDIO, ";
            sql += "        0 AS VL_OUTRAS";

            sql += "   FROM dbo.TBL_NOTAS_EMITIDAS_SERVICOS SERVICOS WITH (NOLOCK) ";

            sql += "   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ";
            // Service codes are matched against CD_MATERIAL, so a service without a material row,
            // or with a NULL account column, is dropped.
            sql += "     ON SERVICOS.CD_SERVICO = MATERIAIS.CD_MATERIAL ";
            sql += string.Format("   AND MATERIAIS.{0} IS NOT NULL ", coluna);

            sql += "   JOIN dbo.TBL_NOTAS_EMITIDAS NOTA WITH (NOLOCK) " + System.Environment.NewLine;
            sql += "   ON NOTA.CD_NOTA = SERVICOS.CD_NOTA " + System.Environment.NewLine;
            // The same join text is requested with the SERVICOS alias so it binds to the service
            // rows.
            sql += ObterSqlJoinNaturezaEstoque("SERVICOS", "NOTA");

            sql += string.Format(" WHERE SERVICOS.CD_NOTA = {0} ", _codigoLancamento);

            sql += "  GROUP BY MATERIAIS.CD_MATERIAL, ";
            sql += string.Format("       MATERIAIS.{0} ", coluna);

            return sql;
        }
    }
}
