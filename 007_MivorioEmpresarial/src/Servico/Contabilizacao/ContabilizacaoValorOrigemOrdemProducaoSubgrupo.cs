/*
 * Builds the SQL that reads a production order's amounts for accounting, grouped by material
 * subgroup. ObterSqlLancamentoOrigem picks the subgroup account column from _tipoContaContabil and
 * the payment code. It then returns two SELECTs joined by UNION ALL: one sums quantities and
 * consumption cost of produced items, the other sums costs of consumed items. Both branches filter
 * on CD_ENTRADA equal to the base field _codigoLancamento. Both emit the same value columns, with
 * zero wherever a branch has no source.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed internal class ContabilizacaoValorOrigemOrdemProducaoSubgrupo : ContabilizacaoValorOrigem
    {
        #region Construtores | Destrutores
        /// <summary>
        /// The four shared arguments go to ContabilizacaoValorOrigem, which holds the state the
        /// query reads; usuario is accepted but not passed on.
        /// </summary>
        public ContabilizacaoValorOrigemOrdemProducaoSubgrupo(Enumerador.TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra, int usuario = 0) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }
        #endregion

        /// <summary>
        /// Only codigoTipoPagamento and the base fields _tipoContaContabil and _codigoLancamento
        /// shape the text; codigoItem is not read.
        /// </summary>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = (int)Enumerador.TipoPagamento.A_Vista)
        {
            string coluna = "";

            // For codes equal to TiposPagamentoNfeSaida.Prazo or PrazoFaturado a credit reads
            // CD_CONTA_CTB_APRAZO, and any other code reads CD_CONTA_CTB. Any side other than
            // Credito reads CD_CONTA_CONTABIL_DEBITO whatever the code.
            if (codigoTipoPagamento == (int)Enumerador.TiposPagamentoNfeSaida.Prazo || codigoTipoPagamento == (int)Enumerador.TiposPagamentoNfeSaida.PrazoFaturado)
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DEBITO";
            else
                coluna = _tipoContaContabil == Enumerador.TipoContaContabil.Credito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DEBITO";

            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // UNION ALL pairs columns by position and takes names from this first SELECT, so a
            // column added here must be added at the same slot in the second SELECT.
            sql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", coluna));
            // Constant zeros fill every column this branch has no source for, keeping its column
            // count equal to the consumption branch.
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE, ");
            sql.Append("        0 AS VL_FRETEAP, ");
            sql.Append("        0 AS VL_FRETE_FOB, ");
            sql.Append("        0 AS VL_SEGURO, ");
            sql.Append("        0 AS VL_DESCONTO_RATEADO, ");
            sql.Append("        0 AS VL_DESCONTO_ITEM, ");
            sql.Append("        0 AS VL_COFINS, ");
            sql.Append("        0 AS VL_CSLL, ");
            sql.Append("        0 AS VL_INSS, ");
            sql.Append("        0 AS VL_IOF,");
            sql.Append("        0 AS VL_IRRF, ");
            sql.Append("        0 AS VL_ISS, ");
            sql.Append("        0 AS VL_PIS, ");
            sql.Append("        0 AS VL_II, ");
            sql.Append("        0 AS VL_COFINS_RETIDO, ");
            sql.Append("        0 AS VL_CSLL_RETIDO, ");
            sql.Append("        0 AS VL_INSS_RETIDO, ");
            sql.Append("        0 AS VL_IRRF_RETIDO, ");
            sql.Append("        0 AS VL_ISS_RETIDO, ");
            sql.Append("        0 AS VL_PIS_RETIDO, ");
            sql.Append("        0 AS VL_FRETENF, ");
            sql.Append("        0 AS VL_PRODUTOS, ");
            sql.Append("        0 AS VL_OUTRAS,");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS,");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO, ");
            sql.Append("        0 AS VL_CUSTO_TOTAL_QUANTIDADE_APONTADA, ");
            sql.Append("        0 AS VL_CUSTO_TOTAL_QUANTIDADE_FT, ");
            sql.Append("        0 AS NR_QUANTIDADE_FT, ");
            sql.Append("        0 AS NR_QUANTIDADE_APONTADA, ");
            // SUM skips NULLs and gives NULL when every value in a group is NULL.
            // VL_TOTAL_CUSTO_CONSUMO is summed three times, filling itself, VL_SERVICOS and
            // VL_TOTAL.
            sql.Append("        SUM(NR_QUANTIDADE_SOLICITADA) AS NR_QUANTIDADE_SOLICITADA,");
            sql.Append("        SUM(NR_QUANTIDADE_PRODUZIDA) AS NR_QUANTIDADE_PRODUZIDA,");
            sql.Append("        SUM(VL_UNITARIO_CUSTO_CONSUMO) AS VL_UNITARIO_CUSTO_CONSUMO,");
            sql.Append("        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_TOTAL_CUSTO_CONSUMO,");
            sql.Append("        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_SERVICOS,");
            sql.Append("        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_TOTAL");

            // Example: produced items of two materials in subgroup 5 with consumption totals 40
            // and 60 give one row with subgroup 5's account and VL_TOTAL 100. NOLOCK lets the read
            // see uncommitted rows instead of waiting on locks.
            sql.Append("   FROM dbo.TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO ITENS WITH (NOLOCK) ");

            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");

            // Inner joins drop items whose material has no subgroup row, or whose subgroup is NULL
            // in the chosen column; their values are summed nowhere, and if none remain the branch
            // yields no rows.
            sql.Append("   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH(NOLOCK) ");
            sql.Append("     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            sql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", coluna));

            sql.Append(string.Format(" WHERE ITENS.CD_ENTRADA = {0} ", _codigoLancamento));

            // One row per subgroup: two subgroups sharing an account still give two rows with the
            // same CD_CONTA_CONTABIL.
            sql.Append("  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sql.Append(string.Format("       SUBGRUPO.{0} ", coluna));
            
            // UNION ALL does not merge rows, so a subgroup found among both produced and consumed
            // items returns two rows, one from each branch.
            sql.Append("  UNION ALL ");

            sql.Append(string.Format("SELECT SUBGRUPO.{0} AS CD_CONTA_CONTABIL, ", coluna));
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        0 AS VL_BASE_ICMS, ");
            sql.Append("        0 AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        0 AS VL_BASE_IPI, ");
            sql.Append("        0 AS VL_ICMS, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_ICMS_SUBST, ");
            sql.Append("        0 AS VL_IPI, ");
            sql.Append("        0 AS VL_FRETE, ");
            sql.Append("        0 AS VL_FRETEAP, ");
            sql.Append("        0 AS VL_FRETE_FOB, ");
            sql.Append("        0 AS VL_SEGURO, ");
            sql.Append("        0 AS VL_DESCONTO_RATEADO, ");
            sql.Append("        0 AS VL_DESCONTO_ITEM, ");
            sql.Append("        0 AS VL_COFINS, ");
            sql.Append("        0 AS VL_CSLL, ");
            sql.Append("        0 AS VL_INSS, ");
            sql.Append("        0 AS VL_IOF,");
            sql.Append("        0 AS VL_IRRF, ");
            sql.Append("        0 AS VL_ISS, ");
            sql.Append("        0 AS VL_PIS, ");
            sql.Append("        0 AS VL_II, ");
            sql.Append("        0 AS VL_COFINS_RETIDO, ");
            sql.Append("        0 AS VL_CSLL_RETIDO, ");
            sql.Append("        0 AS VL_INSS_RETIDO, ");
            sql.Append("        0 AS VL_IRRF_RETIDO, ");
            sql.Append("        0 AS VL_ISS_RETIDO, ");
            sql.Append("        0 AS VL_PIS_RETIDO, ");
            sql.Append("        0 AS VL_FRETENF, ");
            // Here VL_CUSTO_TOTAL_QUANTIDADE_APONTADA fills VL_PRODUTOS, itself and VL_TOTAL,
            // while the produced-item columns are zero. Example: consumed costs 30 and 20 in
            // subgroup 5 add a row with VL_PRODUTOS 50 and VL_TOTAL 50 beside the produced row.
            sql.Append("        SUM(VL_CUSTO_TOTAL_QUANTIDADE_APONTADA) AS VL_PRODUTOS, ");
            sql.Append("        0 AS VL_OUTRAS,");
            sql.Append("        0 AS VL_FCP_ICMS, ");
            sql.Append("        0 AS VL_FCP_ST, ");
            sql.Append("        0 AS VL_DESPESAS_ACESSORIAS,");
            sql.Append("        0 AS VL_ISENTAS_ICMS, ");
            sql.Append("        SUM(VL_CUSTO_MEDIO) AS VL_CUSTO_MEDIO, ");
            sql.Append("        SUM(VL_CUSTO_TOTAL_QUANTIDADE_APONTADA) AS VL_CUSTO_TOTAL_QUANTIDADE_APONTADA, ");
            sql.Append("        SUM(VL_CUSTO_TOTAL_QUANTIDADE_FT) AS VL_CUSTO_TOTAL_QUANTIDADE_FT, ");
            sql.Append("        SUM(NR_QUANTIDADE_FT) AS NR_QUANTIDADE_FT, ");
            sql.Append("        SUM(NR_QUANTIDADE_APONTADA) AS NR_QUANTIDADE_APONTADA, ");
            sql.Append("        0 AS NR_QUANTIDADE_SOLICITADA,");
            sql.Append("        0 AS NR_QUANTIDADE_PRODUZIDA,");
            sql.Append("        0 AS VL_UNITARIO_CUSTO_CONSUMO,");
            sql.Append("        0 AS VL_TOTAL_CUSTO_CONSUMO,");
            sql.Append("        0 AS VL_SERVICOS,");
            sql.Append("        SUM(VL_CUSTO_TOTAL_QUANTIDADE_APONTADA) AS VL_TOTAL");

            sql.Append("   FROM dbo.TBL_ORDEM_PRODUCAO_CONSUMO CONSUMIDOS WITH (NOLOCK) ");

            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON CONSUMIDOS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");

            sql.Append("   JOIN TBL_MATERIAIS_SUBGRUPO SUBGRUPO WITH(NOLOCK) ");
            sql.Append("     ON SUBGRUPO.CD_SUBGRUPO = MATERIAIS.CD_SUBGRUPO ");
            sql.Append(string.Format("   AND SUBGRUPO.{0} IS NOT NULL ", coluna));

            sql.Append(string.Format(" WHERE CONSUMIDOS.CD_ENTRADA = {0} ", _codigoLancamento));

            sql.Append("  GROUP BY SUBGRUPO.CD_SUBGRUPO, ");
            sql.Append(string.Format("       SUBGRUPO.{0} ", coluna));

            return sql.ToString();
        }
    }
}
