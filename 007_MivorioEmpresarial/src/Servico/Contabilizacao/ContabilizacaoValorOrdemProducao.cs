/*
 * Builds the SQL text that returns a production order's values for accounting, selected by
 * _codigoLancamento as the order's CD_ENTRADA. The query has two halves joined by UNION ALL: the
 * first sums the produced-product rows (requested and produced quantities, consumption cost) and
 * the second sums the consumption rows plus the order's aggregated costs. Each half puts literal
 * zeros in the other half's columns, so both yield the same column list.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorOrdemProducao : ContabilizacaoValor
    {
        public ContabilizacaoValorOrdemProducao(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
            : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        /// <summary>
        /// Obtém o código SQL.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            // UNION ALL matches columns by position, so both SELECTs must keep the same count and
            // order; a new column in one half needs a zero placeholder at the same spot in the
            // other. Each half groups by CD_TABELA_CONTABIL, so an order with CD_ENTRADA = 7 and
            // produced rows of 10 and 5 units gives a first row with NR_QUANTIDADE_PRODUZIDA 15
            // and zeros for consumption. The LEFT JOINs keep the order's row when it has no detail
            // rows, leaving those sums NULL. VL_CUSTO is a scalar subquery, so the number of
            // consumption rows does not multiply it.
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("	SUM(PRODUTO_PRODUZIDO.NR_QUANTIDADE_SOLICITADA) AS NR_QUANTIDADE_SOLICITADA,")
                .AppendLine("	SUM(PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA) AS NR_QUANTIDADE_PRODUZIDA,")
                .AppendLine("	SUM(PRODUTO_PRODUZIDO.VL_UNITARIO_CUSTO_CONSUMO) AS VL_UNITARIO_CUSTO_CONSUMO,")
                .AppendLine("	SUM(PRODUTO_PRODUZIDO.VL_TOTAL_CUSTO_CONSUMO) AS VL_TOTAL_CUSTO_CONSUMO,")
                .AppendLine("	0 AS NR_QUANTIDADE_APONTADA,")
                .AppendLine("	0 AS NR_QUANTIDADE_FT,")
                .AppendLine("	0 AS VL_CUSTO,")
                .AppendLine("	0 AS VL_CUSTO_TOTAL_QUANTIDADE_FT,")
                .AppendLine("	0 AS VL_CUSTO_MEDIO,")
                .AppendLine("	0 AS VL_CUSTO_TOTAL_QUANTIDADE_APONTADA,")
                .AppendLine("	ORDEM_PRODUCAO.CD_TABELA_CONTABIL")
                .AppendLine("FROM")
                .AppendLine("	TBL_ORDEM_PRODUCAO ORDEM_PRODUCAO")
                .AppendLine("	LEFT JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO PRODUTO_PRODUZIDO WITH (NOLOCK) ON ORDEM_PRODUCAO.CD_ENTRADA = PRODUTO_PRODUZIDO.CD_ENTRADA	")
                .AppendLine("WHERE")
                .AppendLine($"	ORDEM_PRODUCAO.CD_ENTRADA = {_codigoLancamento}")
                .AppendLine("GROUP BY")
                .AppendLine("	ORDEM_PRODUCAO.CD_TABELA_CONTABIL")
                .AppendLine("UNION ALL ")
                .AppendLine("SELECT")
                .AppendLine("	0 AS NR_QUANTIDADE_SOLICITADA,")
                .AppendLine("	0 AS NR_QUANTIDADE_PRODUZIDA,")
                .AppendLine("	0 AS VL_UNITARIO_CUSTO_CONSUMO,")
                .AppendLine("	0 AS VL_TOTAL_CUSTO_CONSUMO,")
                .AppendLine("	SUM(CONSUMO.NR_QUANTIDADE_APONTADA) AS NR_QUANTIDADE_APONTADA,")
                .AppendLine("	SUM(CONSUMO.NR_QUANTIDADE_FT) AS NR_QUANTIDADE_FT,")
                .AppendLine($"	(SELECT SUM(ISNULL(VL_CUSTO, 0)) FROM TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS  WHERE CD_ORDEM_PRODUCAO = {_codigoLancamento}) AS VL_CUSTO,")
                .AppendLine("	SUM(CONSUMO.VL_CUSTO_TOTAL_QUANTIDADE_FT) AS VL_CUSTO_TOTAL_QUANTIDADE_FT,")
                .AppendLine("	SUM(CONSUMO.VL_CUSTO_MEDIO) AS VL_CUSTO_MEDIO,")
                .AppendLine("	SUM(CONSUMO.VL_CUSTO_TOTAL_QUANTIDADE_APONTADA) AS VL_CUSTO_TOTAL_QUANTIDADE_APONTADA,")
                .AppendLine("	ORDEM_PRODUCAO.CD_TABELA_CONTABIL")
                .AppendLine("FROM")
                .AppendLine("	TBL_ORDEM_PRODUCAO ORDEM_PRODUCAO	")
                .AppendLine("	LEFT JOIN TBL_ORDEM_PRODUCAO_CONSUMO CONSUMO WITH (NOLOCK) ON CONSUMO.CD_ENTRADA = ORDEM_PRODUCAO.CD_ENTRADA ")
                .AppendLine("WHERE")
                .AppendLine($"	ORDEM_PRODUCAO.CD_ENTRADA = {_codigoLancamento}")
                .AppendLine("GROUP BY")
                .AppendLine("	ORDEM_PRODUCAO.CD_TABELA_CONTABIL").ToString();
        }
    }
}
