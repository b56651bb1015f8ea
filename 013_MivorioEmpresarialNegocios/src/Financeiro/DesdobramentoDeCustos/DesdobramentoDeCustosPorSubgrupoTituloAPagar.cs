/*
 * Breaks one payable installment down by material subgroup for cost-control entries. It sums the
 * purchase-entry item totals for each subgroup and returns each subgroup's cost center and
 * management account, taken from the sale or purchase columns depending on the flag. Each row also
 * carries the installment value.
 */
using Mivorio.Empresarial.Entities.Financeiro;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Financeiro.DesdobramentoDeCustos
{
    internal sealed class DesdobramentoDeCustosPorSubgrupoTituloAPagar : DesdobramentoDeCustosPorSubgrupoServico
    {
        /// <summary>
        /// Set only by the constructor and interpolated into the WHERE clause to select the single
        /// installment.
        /// </summary>
        private int _codigoLancamento;
        private int _numeroParcela;
        
        /// <summary>
        /// Construtor da classe para guardar os parametros necessários para ser usados em toda a classe
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="numeroParcela"></param>
        public DesdobramentoDeCustosPorSubgrupoTituloAPagar(int codigoLancamento, int numeroParcela)
        {
            this._codigoLancamento = codigoLancamento;
            this._numeroParcela = numeroParcela;
        }

        /// <summary>
        /// Método que busca os itens da entrada/compra para montagem do desdobramento do controle de custo
        /// </summary>
        /// <param name="operacaoAReceber"></param>
        /// <returns></returns>
        protected override List<DadosDesdobramentoCustoPorSubgrupo> ObterDesdobramentoOrigem(bool operacaoAReceber)
        {
            StringBuilder sqlDesdobramentoVenda = new StringBuilder();

            sqlDesdobramentoVenda.AppendLine("SELECT DISTINCT");
            sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO as CodigoSubgrupo,");
            // Operações de venda
            if (operacaoAReceber)
            {
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA as CodigoCentroCusto,");
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA as CodigoContaGerencial,");
            }
            // Operações de compra
            else
            {
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_COMPRA as CodigoCentroCusto,");
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_ENTRADA as CodigoContaGerencial,");
            }
            // Grouped, so the same installment value repeats on every subgroup row.
            sqlDesdobramentoVenda.AppendLine("    TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.VL_PARCELA as ValorParcela,");
            // Summed per subgroup. For example, items of 100 and 50 in subgroup A and 30 in
            // subgroup B with an installment of 90 give two rows, (A, 90, 150) and (B, 90, 30).
            sqlDesdobramentoVenda.AppendLine("    SUM(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL) as ValorVenda");
            sqlDesdobramentoVenda.AppendLine(" FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            // All joins are LEFT, so an installment whose title has no entry items still returns
            // one row, with a null subgroup and a null sum.
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_FINANCEIRO_TITULOS_APAGAR.CD_ENTRADA_COMPRA");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = TBL_MATERIAIS.CD_SUBGRUPO");
            sqlDesdobramentoVenda.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO = {this._codigoLancamento}");
            sqlDesdobramentoVenda.AppendLine($"AND TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.NR_PARCELA = {this._numeroParcela}");
            sqlDesdobramentoVenda.AppendLine("GROUP BY TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO, TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.VL_PARCELA,");

            // Mirrors the SELECT branch above; both branches must be kept in step when changing
            // the columns.
            if (operacaoAReceber)
            {
                sqlDesdobramentoVenda.AppendLine("TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA,TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA");
            }
            else
            {
                sqlDesdobramentoVenda.AppendLine("TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_ENTRADA,TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_COMPRA");
            }

            // Aliases such as CodigoSubgrupo and ValorVenda map the columns onto
            // DadosDesdobramentoCustoPorSubgrupo.
            return _bancoContexto.ExecutarComando<DadosDesdobramentoCustoPorSubgrupo>(sqlDesdobramentoVenda.ToString()).ToList();
        }

    }
}
