/*
 * Fills a work table with one production order's values grouped by the ledger account of each
 * produced material, then returns a query that reads those rows back. The method runs a batch
 * itself. The batch deletes earlier work rows for the order and collects produced quantities and
 * costs per account into #TEMP. It then totals the order's consumption into the single-row #TEMP2,
 * copies those totals onto one account row, and inserts #TEMP into
 * TMP_CONTABILIZACAO_ORDEM_PRODUCAO. The user code captured at construction is stamped on every
 * inserted row, and the returned SELECT filters on the order code alone.
 */
using System.Text;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Factory para o valor origem de Ordem de Produção com a
    /// conta contábil do próprio produto
    /// </summary>
    internal sealed class ContabilizacaoValorOrigemOrdemProducaoProdutoServico :
        ContabilizacaoValorOrigem
    {

        /// <summary>
        /// Written into CD_USUARIO of each row the batch inserts; with the constructor default it
        /// is 0.
        /// </summary>
        public readonly int _usuario;
        /// <summary>
        /// Construtor com 5 parâmetros
        /// </summary>
        /// <param name="tipoContaContabil">Tipo de conta contábil</param>
        /// <param name="codigoLancamento">Códido do lançamento</param>
        /// <param name="codigoTabelaContabil">Código da tabela contábil</param>
        /// <param name="contabilizacaoRegra">Regra contábil</param>
        /// <param name="usuario">Código do usuario, usado para
        /// inserir os dados na tabela de trabalho por usuario</param>
        public ContabilizacaoValorOrigemOrdemProducaoProdutoServico(
            TipoContaContabil tipoContaContabil,
            int codigoLancamento, int? codigoTabelaContabil,
            ContabilizacaoRegra contabilizacaoRegra, int usuario = 0):
            base(tipoContaContabil,
                codigoLancamento, codigoTabelaContabil,
                contabilizacaoRegra)
        {
            _usuario = usuario;
        }

        /// <summary>
        /// Obtém o SQL que será utilizado em ObterLancamentoOrigem
        /// </summary>
        /// <param name="codigoItem">Código do Item, usado para 
        /// filtrar os valores na query</param>
        /// <param name="codigoTipoPagamento">Código do tipo
        /// de pagamento da nota (A Vista ou a prazo)</param>
        /// <returns></returns>
        protected override string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1)
        {
            // The repository is created here and disposed right after the batch runs, so it serves
            // only that one Query call.
            var repositorio = new Mivorio.Empresarial.DBO.RepositorioBase();
            string campoContaContabil = "";
            // Same column choice as for sales invoices, but read straight from the produced
            // material rather than its subgroup. Credit reads CD_CONTA_CTB_APRAZO for Prazo or
            // PrazoFaturado and CD_CONTA_CTB otherwise; debit always reads
            // CD_CONTA_CONTABIL_DESPESA.
            if (codigoTipoPagamento == (int)TiposPagamentoNfeSaida.Prazo || codigoTipoPagamento == (int)TiposPagamentoNfeSaida.PrazoFaturado)
                campoContaContabil = _tipoContaContabil == TipoContaContabil.Credito ?
                "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";
            else
                campoContaContabil = _tipoContaContabil == TipoContaContabil.Credito ?
                "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            var sbSql = new StringBuilder();
            // Clearing earlier rows for this order first lets the method run again without
            // doubling the inserted rows. The filter is on CD_ENTRADA only, so rows for this order
            // stored under any user are removed.
            sbSql.AppendLine($@"DELETE FROM TMP_CONTABILIZACAO_ORDEM_PRODUCAO WHERE CD_ENTRADA = {_codigoLancamento} ");
            // SELECT INTO fails if the target table already exists, so temp tables left from an
            // earlier batch on the same session are dropped before being recreated.
            sbSql.AppendLine($@"IF(OBJECT_ID('tempdb..#TEMP') IS NOT NULL) BEGIN DROP TABLE #TEMP END ");
            sbSql.AppendLine($@"IF(OBJECT_ID('tempdb..#TEMP2') IS NOT NULL) BEGIN DROP TABLE #TEMP2 END ");
            sbSql.AppendLine($@"SELECT * ");
            sbSql.AppendLine($@"INTO #TEMP ");
            sbSql.AppendLine($@"FROM (");
            // #TEMP holds one row per distinct account of the produced materials. Tax and freight
            // columns are zero placeholders, so the later INSERT can read every column it lists
            // from this one table.
            sbSql.AppendLine($@"SELECT MATERIAIS.{campoContaContabil} AS CD_CONTA_CONTABIL, ");
            sbSql.AppendLine($@"        0 AS VL_ADUANEIRO,");
            sbSql.AppendLine($@"        0 AS VL_BASE_ICMS, ");
            sbSql.AppendLine($@"        0 AS VL_BASE_ICMS_SUBST, ");
            sbSql.AppendLine($@"        0 AS VL_BASE_II, ");
            sbSql.AppendLine($@"        0 AS VL_BASE_IPI, ");
            sbSql.AppendLine($@"        0 AS VL_ICMS, ");
            sbSql.AppendLine($@"        0 AS VL_ICMS_DESONERADO, ");
            sbSql.AppendLine($@"        0 AS VL_ICMS_SUBST, ");
            sbSql.AppendLine($@"        0 AS VL_IPI, ");
            sbSql.AppendLine($@"        0 AS VL_FRETE, ");
            sbSql.AppendLine($@"        0 AS VL_FRETEAP, ");
            sbSql.AppendLine($@"        0 AS VL_FRETE_FOB, ");
            sbSql.AppendLine($@"        0 AS VL_SEGURO, ");
            sbSql.AppendLine($@"        0 AS VL_DESCONTO_RATEADO, ");
            sbSql.AppendLine($@"        0 AS VL_DESCONTO_ITEM, ");
            sbSql.AppendLine($@"        0 AS VL_COFINS, ");
            sbSql.AppendLine($@"        0 AS VL_CSLL, ");
            sbSql.AppendLine($@"        0 AS VL_INSS, ");
            sbSql.AppendLine($@"        0 AS VL_IOF,");
            sbSql.AppendLine($@"        0 AS VL_IRRF, ");
            sbSql.AppendLine($@"        0 AS VL_ISS, ");
            sbSql.AppendLine($@"        0 AS VL_PIS, ");
            sbSql.AppendLine($@"        0 AS VL_II, ");
            sbSql.AppendLine($@"        0 AS VL_COFINS_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_CSLL_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_INSS_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_IRRF_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_ISS_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_PIS_RETIDO, ");
            sbSql.AppendLine($@"        0 AS VL_PRODUTOS_SERVICOS, ");
            sbSql.AppendLine($@"        0 AS VL_DESCONTO_RATEADO_ITENS, ");
            sbSql.AppendLine($@"        0 AS VL_DESCONTO_ITENS, ");
            sbSql.AppendLine($@"        0 AS VL_FRETENF, ");
            sbSql.AppendLine($@"        0 AS VL_OUTRAS,");
            sbSql.AppendLine($@"        0 AS VL_FCP_ICMS, ");
            sbSql.AppendLine($@"        0 AS VL_FCP_ST, ");
            sbSql.AppendLine($@"        0 AS VL_DESPESAS_ACESSORIAS,");
            sbSql.AppendLine($@"        0 AS VL_ISENTAS_ICMS, ");
            // SELECT INTO types each column from its expression, so these placeholders are cast to
            // DECIMAL(18,4). A bare 0 would create an int column, and the consumption values
            // copied in later would lose their fractional part.
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS VL_PRODUTOS, ");
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS VL_CUSTO_MEDIO, ");
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS VL_CUSTO_TOTAL_QUANTIDADE_APONTADA, ");
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS VL_CUSTO_TOTAL_QUANTIDADE_FT, ");
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS NR_QUANTIDADE_FT, ");
            sbSql.AppendLine($@"        CAST(0.0000 AS DECIMAL(18,4)) AS NR_QUANTIDADE_APONTADA, ");
            // Produced quantities and consumption costs are the only values summed from real rows;
            // the consumption cost total is repeated as VL_SERVICOS and VL_TOTAL.
            sbSql.AppendLine($@"        SUM(NR_QUANTIDADE_SOLICITADA) AS NR_QUANTIDADE_SOLICITADA,");
            sbSql.AppendLine($@"        SUM(NR_QUANTIDADE_PRODUZIDA) AS NR_QUANTIDADE_PRODUZIDA,");
            sbSql.AppendLine($@"        SUM(VL_UNITARIO_CUSTO_CONSUMO) AS VL_UNITARIO_CUSTO_CONSUMO,");
            sbSql.AppendLine($@"        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_TOTAL_CUSTO_CONSUMO,");
            sbSql.AppendLine($@"        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_SERVICOS,");
            sbSql.AppendLine($@"        SUM(VL_TOTAL_CUSTO_CONSUMO) AS VL_TOTAL");
            sbSql.AppendLine($@"   FROM dbo.TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO PRODUTO WITH (NOLOCK) ");
            sbSql.AppendLine($@"   JOIN TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sbSql.AppendLine($@"     ON PRODUTO.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // The join filter drops produced materials with no value in the chosen account column.
            // If none remain, #TEMP is empty, the updates touch nothing and the order gets no work
            // rows.
            sbSql.AppendLine($@"   AND MATERIAIS.{campoContaContabil} IS NOT NULL ");
            sbSql.AppendLine($@" WHERE PRODUTO.CD_ENTRADA = {_codigoLancamento} ");
            sbSql.AppendLine($@"  GROUP BY MATERIAIS.{campoContaContabil} ");
            sbSql.AppendLine($@") AS TEMP ");
            sbSql.AppendLine($@"SELECT * ");
            sbSql.AppendLine($@"INTO #TEMP2 ");
            sbSql.AppendLine($@"FROM (");
            // An aggregate with no GROUP BY always returns exactly one row, and ISNULL turns the
            // sums of an order with no consumption into zeros. So #TEMP2 always holds one row for
            // the updates to read.
            sbSql.AppendLine($@"SELECT ");
            // VL_PRODUTOS and VL_CUSTO_MEDIO both take the summed consumption average cost.
            sbSql.AppendLine($@"        VL_PRODUTOS = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.VL_CUSTO_MEDIO), 0), ");
            sbSql.AppendLine($@"        VL_CUSTO_MEDIO = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.VL_CUSTO_MEDIO), 0), ");
            sbSql.AppendLine($@"        VL_CUSTO_TOTAL_QUANTIDADE_APONTADA = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.VL_CUSTO_TOTAL_QUANTIDADE_APONTADA), 0), ");
            sbSql.AppendLine($@"        VL_CUSTO_TOTAL_QUANTIDADE_FT = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.VL_CUSTO_TOTAL_QUANTIDADE_FT), 0), ");
            sbSql.AppendLine($@"        NR_QUANTIDADE_FT = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_FT), 0), ");
            sbSql.AppendLine($@"        NR_QUANTIDADE_APONTADA = ISNULL(SUM(TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA), 0)");
            sbSql.AppendLine($@"   FROM dbo.TBL_ORDEM_PRODUCAO_CONSUMO WITH (NOLOCK)");
            sbSql.AppendLine($@"   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sbSql.AppendLine($@"     ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // The consumed material's own account column must also be set, so consumption of a
            // material without that account is left out of the totals.
            sbSql.AppendLine($@"   AND MATERIAIS.{campoContaContabil} IS NOT NULL ");
            sbSql.AppendLine($@" WHERE TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = {_codigoLancamento} ");
            sbSql.AppendLine($@") AS TEMP2 ");
            // The one row in #TEMP2 holds the whole order's consumption, so only the first account
            // row in #TEMP receives it; the other accounts keep zero and the cost is posted once.
            sbSql.AppendLine($@"UPDATE #Temp SET VL_PRODUTOS =  #TEMP2.VL_PRODUTOS FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            sbSql.AppendLine($@"UPDATE #Temp SET VL_CUSTO_MEDIO =  #TEMP2.VL_CUSTO_MEDIO FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            sbSql.AppendLine($@"UPDATE #Temp SET VL_CUSTO_TOTAL_QUANTIDADE_APONTADA =  #TEMP2.VL_CUSTO_TOTAL_QUANTIDADE_APONTADA FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            sbSql.AppendLine($@"UPDATE #Temp SET VL_CUSTO_TOTAL_QUANTIDADE_FT =  #TEMP2.VL_CUSTO_TOTAL_QUANTIDADE_FT FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            sbSql.AppendLine($@"UPDATE #Temp SET NR_QUANTIDADE_FT =  #TEMP2.NR_QUANTIDADE_FT FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            // All six updates target the same MIN row. A new consumption column needs its own
            // update with the same filter to land on that row.
            sbSql.AppendLine($@"UPDATE #Temp SET NR_QUANTIDADE_APONTADA =  #TEMP2.NR_QUANTIDADE_APONTADA FROM #TEMP2 WHERE #Temp.CD_CONTA_CONTABIL = (SELECT MIN(CD_CONTA_CONTABIL) FROM #Temp) ");
            // Columns are paired by position with the SELECT below, so both lists must change
            // together. Several #TEMP columns are not listed and are never written: VL_ADUANEIRO,
            // the tax bases, VL_ICMS, VL_ICMS_DESONERADO, VL_ICMS_SUBST, VL_IPI, VL_COFINS,
            // VL_CSLL, VL_INSS, VL_IOF, VL_IRRF, VL_II, and the withheld COFINS, CSLL and INSS
            // values.
            sbSql.AppendLine($@"INSERT INTO TMP_CONTABILIZACAO_ORDEM_PRODUCAO ([CD_CONTA_CONTABIL], [CD_USUARIO], [CD_ENTRADA]       , [VL_IRRF_RETIDO], [VL_ISS], [VL_ISS_RETIDO], [VL_PIS], [VL_PIS_RETIDO], [VL_FRETE], [VL_FRETEAP], [VL_FRETE_FOB], [VL_SEGURO], [VL_DESCONTO_ITEM], [VL_DESCONTO_RATEADO], [VL_PRODUTOS], [VL_PRODUTOS_SERVICOS], [VL_SERVICOS], [VL_TOTAL], [VL_DESCONTO_RATEADO_ITENS], [VL_DESCONTO_ITENS], [VL_FRETENF], [VL_FCP_ICMS], [VL_FCP_ST], [VL_DESPESAS_ACESSORIAS], [VL_ISENTAS_ICMS], [VL_CUSTO_MEDIO], [VL_UNITARIO_CUSTO_CONSUMO], [VL_TOTAL_CUSTO_CONSUMO], [NR_QUANTIDADE_PRODUZIDA], [NR_QUANTIDADE_SOLICITADA], [VL_CUSTO_TOTAL_QUANTIDADE_APONTADA], [VL_CUSTO_TOTAL_QUANTIDADE_FT], [NR_QUANTIDADE_FT], [NR_QUANTIDADE_APONTADA], [VL_OUTRAS])");
            // _usuario and _codigoLancamento are spliced in as literals, filling CD_USUARIO and
            // CD_ENTRADA on every copied row.
            sbSql.AppendLine($@"                                      (SELECT [CD_CONTA_CONTABIL], {_usuario}  , {_codigoLancamento}, [VL_IRRF_RETIDO], [VL_ISS], [VL_ISS_RETIDO], [VL_PIS], [VL_PIS_RETIDO], [VL_FRETE], [VL_FRETEAP], [VL_FRETE_FOB], [VL_SEGURO], [VL_DESCONTO_ITEM], [VL_DESCONTO_RATEADO], [VL_PRODUTOS], [VL_PRODUTOS_SERVICOS], [VL_SERVICOS], [VL_TOTAL], [VL_DESCONTO_RATEADO_ITENS], [VL_DESCONTO_ITENS], [VL_FRETENF], [VL_FCP_ICMS], [VL_FCP_ST], [VL_DESPESAS_ACESSORIAS], [VL_ISENTAS_ICMS], [VL_CUSTO_MEDIO], [VL_UNITARIO_CUSTO_CONSUMO], [VL_TOTAL_CUSTO_CONSUMO], [NR_QUANTIDADE_PRODUZIDA], [NR_QUANTIDADE_SOLICITADA], [VL_CUSTO_TOTAL_QUANTIDADE_APONTADA], [VL_CUSTO_TOTAL_QUANTIDADE_FT], [NR_QUANTIDADE_FT], [NR_QUANTIDADE_APONTADA], [VL_OUTRAS] FROM #TEMP)");

            // The whole batch goes to the database in one call, so each later statement sees the
            // temp tables built earlier in it. The rows the returned query needs are the ones in
            // the work table.
            repositorio.Query(sbSql.ToString());
            repositorio.Dispose();
            // The returned query reads the stored work rows rather than the temp tables, which
            // belong to the session that ran the batch, and it matches on the order code only.
            return (string.Format("SELECT * FROM TMP_CONTABILIZACAO_ORDEM_PRODUCAO WHERE CD_ENTRADA = {0}", _codigoLancamento));
        }
    }
}
