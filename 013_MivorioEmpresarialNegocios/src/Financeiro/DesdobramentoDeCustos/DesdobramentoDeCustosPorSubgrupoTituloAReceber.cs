using Mivorio.Empresarial.Entities.Financeiro;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Financeiro.DesdobramentoDeCustos
{
    /// <summary>
    /// Splits a receivable instalment using the items and services of the sales invoice linked to
    /// its title.
    /// </summary>
    internal sealed class DesdobramentoDeCustosPorSubgrupoTituloAReceber : DesdobramentoDeCustosPorSubgrupoServico
    {
        private int _codigoLancamento;
        private int _numeroParcela;
        private decimal _valorTotal;

        /// <summary>
        /// Construtor da classe para guardar os parametros necessários para ser usados em toda a classe
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="numeroParcela"></param>
        public DesdobramentoDeCustosPorSubgrupoTituloAReceber(int codigoLancamento, int numeroParcela)
        {
            this._codigoLancamento = codigoLancamento;
            this._numeroParcela = numeroParcela;
        }

        /// <summary>
        /// Método que busca os itens do faturamento/venda para montagem do desdobramento do controle de custo
        /// </summary>
        /// <param name="operacaoAReceber"></param>
        /// <returns></returns>
        protected override List<DadosDesdobramentoCustoPorSubgrupo> ObterDesdobramentoOrigem(bool operacaoAReceber)
        {
            StringBuilder sqlDesdobramentoVenda = new StringBuilder();

            // Each result row is one subgroup with its cost centre, management account, the
            // instalment value and the invoice total for that subgroup.
            sqlDesdobramentoVenda.AppendLine("SELECT DISTINCT");
            sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO as CodigoSubgrupo,");
            // Operações de venda
            if (operacaoAReceber)
            {
                // Sale operations read the sale cost centre and the outgoing management account of
                // the subgroup.
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA as CodigoCentroCusto,");
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA as CodigoContaGerencial,");
            }
            // Operações de compra
            else
            {
                // Purchase operations read the purchase cost centre and the incoming management
                // account instead.
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_COMPRA as CodigoCentroCusto,");
                sqlDesdobramentoVenda.AppendLine("    TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_ENTRADA as CodigoContaGerencial,");
            }
            sqlDesdobramentoVenda.AppendLine("    TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.VL_PARCELA as ValorParcela,");
            // Item and service lines are summed together per subgroup; with neither the value
            // falls back to 0.
            sqlDesdobramentoVenda.AppendLine("    ISNULL(SUM(NOTA_LINHAS.VL_TOTAL), 0) as ValorVenda");
            sqlDesdobramentoVenda.AppendLine(" FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN (SELECT CD_LANCAMENTO, CD_MATERIAL, VL_TOTAL FROM TBL_NOTAS_FATURAMENTO_ITENS UNION ALL");
            sqlDesdobramentoVenda.AppendLine("            SELECT CD_LANCAMENTO, CD_SERVICO, VL_TOTAL FROM TBL_NOTAS_FATURAMENTO_SERVICOS) AS NOTA_LINHAS ON NOTA_LINHAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO");
            // A row comes from either an item or a service line, so the material code is the
            // item material or the service code of that line.
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = NOTA_LINHAS.CD_MATERIAL");
            sqlDesdobramentoVenda.AppendLine(" LEFT JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = TBL_MATERIAIS.CD_SUBGRUPO");
            // The values are ints formatted into the text, so only numbers can reach the query
            // here.
            sqlDesdobramentoVenda.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_LANCAMENTO = {this._codigoLancamento}");
            sqlDesdobramentoVenda.AppendLine($"AND TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA = {this._numeroParcela}");
            // The group must list the same subgroup columns chosen for the select, or the query
            // fails, so these branches must match the ones above.
            sqlDesdobramentoVenda.AppendLine("GROUP BY TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO, TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.VL_PARCELA, ");

            if (operacaoAReceber)
            {
                sqlDesdobramentoVenda.AppendLine(" TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA,TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA");
            }
            else
            {
                sqlDesdobramentoVenda.AppendLine(" TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_ENTRADA, TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_COMPRA");
            }
            
            return _bancoContexto.ExecutarComando<DadosDesdobramentoCustoPorSubgrupo>(sqlDesdobramentoVenda.ToString()).ToList();
        }
        
    }
}
