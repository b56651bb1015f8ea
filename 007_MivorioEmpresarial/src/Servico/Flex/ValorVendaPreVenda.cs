using Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda;
using Mivorio.Empresarial.Repositorio;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Classe responsável por obter o valor de venda para itens adicionados na tabela "TBL_PDV_PRE_VENDA_ITENS".
    /// </summary>
    internal sealed class ValorVendaPreVenda : ValorVenda
    {
        /// <summary>
        /// Construtor Padrão da classe "ValorVendaPreVenda".
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento para qual será obtido o valor de venda dos itens.</param>
        /// <param name="codigoFilialLogada">Código da filial logada no sistema.</param>
        /// <param name="codigoUsuarioLogado">Código do usuário logado no sistema.</param>
        public ValorVendaPreVenda(int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
            : base(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado)
        {
        }

        /// <summary>
        /// Informa se deve ser utilizada a cotação da moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da utilização da cotação da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade()
        {
            // Pre-sales do not convert customer price table prices by a currency quotation.
            return false;
        }

        /// <summary>
        /// Informa se deve ser filtrada a moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da filtragem da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade()
        {
            // The customer price table is not filtered by currency. This matters here because the
            // pre-sale carries no currency.
            return false;
        }

        /// <summary>
        /// Obtém dados do Lancamento.
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento.</param>
        /// <returns>Dados do Lançamento.</returns>
        protected override Lancamento ObterDadosLancamento(int codigoLancamento)
        {
            // The repository is disposed in the finally block whether or not the query succeeds.
            RepositorioBase repositorioBase = new RepositorioBase();
            // Pre-sales always return a null currency. The left join keeps the pre-sale when its
            // payment method is missing, and the sale index percentage and method then come back
            // null.
            StringBuilder instrucaoSql = new StringBuilder()
                .Append("SELECT PRE_VENDA.CD_CARTEIRA AS CodigoCarteira, ")
                .Append("       PRE_VENDA.CD_CLIENTE AS CodigoEntidade, ")
                .Append("       PRE_VENDA.CD_FILIAL AS CodigoFilial, ")
                .Append("       PRE_VENDA.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento, ")
                .Append("       PRE_VENDA.CD_PRE_VENDA AS CodigoLancamento, ")
                .Append("       NULL AS CodigoMoeda, ")
                .Append("       PRE_VENDA.CD_TABELA_PRECO AS CodigoTabelaPreco, ")
                .Append("       FORMAS_PAGAMENTO.PR_INDICE_VENDA AS PercentualIndiceVenda, ")
                .Append("       FORMAS_PAGAMENTO.NR_METODO_INDICE_VENDA AS MetodoCalculoIndiceVenda ")
                .Append("  FROM DBO.TBL_PDV_PRE_VENDA PRE_VENDA WITH (NOLOCK) ")
                .Append("  LEFT JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
                .Append("    ON PRE_VENDA.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
                .Append($"WHERE PRE_VENDA.CD_PRE_VENDA = {codigoLancamento}");

            // The catch only rethrows, and disposal still runs in the finally.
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
            // Later non-null sources override earlier ones, in the same priority order as
            // invoices.
            decimal? valorVenda = ObterValorVendaCadastroProdutoPadraoCarteira(codigoProduto);

            valorVenda = ObterValorVendaTabelaPrecoFilial(codigoProduto, _dadosLancamento.CodigoFormaPagamento) ?? valorVenda;

            // Because the pre-sale has no currency, the customer's currency comes only from
            // ObterMoedaEntidade.
            valorVenda = ObterValorVendaTabelaPrecoEntidade(codigoProduto, ObterMoedaEntidade()) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoLancamento(codigoProduto, _dadosLancamento.CodigoEntidade) ?? valorVenda;

            valorVenda = ObterValorVendaCondicaoEspecial(codigoProduto) ?? valorVenda;

            // Average cost, when present, overrides every earlier source.
            valorVenda = ObterValorCustoMedio(codigoProduto, _dadosLancamento.CodigoFilial) ?? valorVenda;

            // The variation is added to the chosen value, or computed on zero when no source
            // matched. A null value stays null.
            valorVenda = valorVenda + ObterValorVariacaoTabelaPreco(valorVenda.GetValueOrDefault());

            // A pre-sale product with no price from any source yields 0.
            return valorVenda.GetValueOrDefault();
        }
    }
}
