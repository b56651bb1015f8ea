using Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda;
using Mivorio.Empresarial.Repositorio;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Classe responsável por obter o valor de venda para itens adicionados na tabela "TBL_NOTAS_FATURAMENTO_ITEM".
    /// </summary>
    internal sealed class ValorVendaNotaFaturamento : ValorVenda
    {
        /// <summary>
        /// Construtor Padrão da classe "ValorVendaNotaFaturamento".
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento para qual será obtido o valor de venda dos itens.</param>
        /// <param name="codigoFilialLogada">Código da filial logada no sistema.</param>
        /// <param name="codigoUsuarioLogado">Código do usuário logado no sistema.</param>
        public ValorVendaNotaFaturamento(int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
            : base(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado)
        {
        }

        /// <summary>
        /// Informa se deve ser utilizada a cotação da moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da utilização da cotação da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade()
        {
            // Invoices never convert customer price table prices by the sale currency's quotation;
            // the value found is used as stored.
            return false;
        }

        /// <summary>
        /// Informa se deve ser filtrada a moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da filtragem da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade()
        {
            // The customer price table lookup is not narrowed to the document's currency, so any
            // currency in that table can match.
            return false;
        }

        /// <summary>
        /// Obtém dados do Lancamento.
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento.</param>
        /// <returns>Dados do Lançamento.</returns>
        protected override Lancamento ObterDadosLancamento(int codigoLancamento)
        {
            // The repository is disposed in the finally block whether the query returns or throws.
            RepositorioBase repositorioBase = new RepositorioBase();
            // The query uses an inner join on payment method, so an invoice whose payment method
            // has no row in the payment methods table returns no data.
            StringBuilder instrucaoSql = new StringBuilder()
                .Append("SELECT NOTAS_FATURAMENTO.CD_CARTEIRA AS CodigoCarteira, ")
                .Append("       NOTAS_FATURAMENTO.CD_CLIENTE AS CodigoEntidade, ")
                .Append("       NOTAS_FATURAMENTO.CD_FILIAL AS CodigoFilial, ")
                .Append("       NOTAS_FATURAMENTO.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento, ")
                .Append("       NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento, ")
                .Append("       NOTAS_FATURAMENTO.CD_MOEDA AS CodigoMoeda, ")
                .Append("       NOTAS_FATURAMENTO.CD_TABELA_PRECO AS CodigoTabelaPreco, ")
                .Append("       FORMAS_PAGAMENTO.PR_INDICE_VENDA AS PercentualIndiceVenda, ")
                .Append("       FORMAS_PAGAMENTO.NR_METODO_INDICE_VENDA AS MetodoCalculoIndiceVenda ")
                .Append("  FROM DBO.TBL_NOTAS_FATURAMENTO NOTAS_FATURAMENTO WITH (NOLOCK) ")
                .Append("  JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
                .Append("    ON NOTAS_FATURAMENTO.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
                .Append($"WHERE NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");

            // The catch only rethrows, so the exception reaches the caller unchanged after the
            // finally has run.
            try
            {
                return repositorioBase.BuscarPorQuery<Lancamento>(instrucaoSql.ToString());
            }
            catch
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <summary>
        /// Obtém o valor de venda do produto.
        /// </summary>
        /// <param name="codigoProduto">Código do produto.</param>
        /// <returns>Valor de venda do produto.</returns>
        public override decimal ObterValor(int codigoProduto)
        {
            // Each later source overrides the previous value only when it returns non-null. The
            // last non-null value wins, so this order sets the priority: wallet default, branch
            // table, customer table, document table, special condition, average cost.
            decimal? valorVenda = ObterValorVendaCadastroProdutoPadraoCarteira(codigoProduto);

            valorVenda = ObterValorVendaTabelaPrecoFilial(codigoProduto, _dadosLancamento.CodigoFormaPagamento) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoEntidade(codigoProduto, ObterMoedaEntidade()) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoLancamento(codigoProduto, _dadosLancamento.CodigoEntidade) ?? valorVenda;

            valorVenda = ObterValorVendaCondicaoEspecial(codigoProduto) ?? valorVenda;

            // Average cost has the highest priority. When it is non-null it replaces every price
            // found above.
            valorVenda = ObterValorCustoMedio(codigoProduto, _dadosLancamento.CodigoFilial) ?? valorVenda;

            // The variation is computed on the chosen value, or on zero if every source returned
            // null. If valorVenda is still null, the nullable addition keeps it null.
            valorVenda = valorVenda + ObterValorVariacaoTabelaPreco(valorVenda.GetValueOrDefault());

            // If no source produced a value, the result is 0 rather than null.
            return valorVenda.GetValueOrDefault();
        }
    }
}
