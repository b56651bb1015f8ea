using Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda;
using Mivorio.Empresarial.Repositorio;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Classe responsável por obter o valor de venda para itens adicionados na tabela "TBL_ORDEM_SERVICO_ITENS".
    /// </summary>
    internal sealed class ValorVendaOrdemServico : ValorVenda
    {
        /// <summary>
        /// Construtor Padrão da classe "ValorVendaOrdemServico".
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento para qual será obtido o valor de venda dos itens.</param>
        /// <param name="codigoFilialLogada">Código da filial logada no sistema.</param>
        /// <param name="codigoUsuarioLogado">Código do usuário logado no sistema.</param>
        public ValorVendaOrdemServico(int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
            : base(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado)
        {
        }

        /// <summary>
        /// Informa se deve ser utilizada a cotação da moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da utilização da cotação da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade()
        {
            // Service orders convert customer price table prices by the sale currency's quotation.
            return true;
        }

        /// <summary>
        /// Informa se deve ser filtrada a moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da filtragem da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade()
        {
            // Service orders are the only document here that filters the customer price table by
            // currency, so only entries in the order's currency can match.
            return true;
        }

        /// <summary>
        /// Obtém dados do Lancamento.
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento.</param>
        /// <returns>Dados do Lançamento.</returns>
        protected override Lancamento ObterDadosLancamento(int codigoLancamento)
        {
            // The repository is disposed in the finally block on both success and failure.
            RepositorioBase repositorioBase = new RepositorioBase();
            // The inner join means an order whose payment method has no row returns no data.
            StringBuilder instrucaoSql = new StringBuilder()
                .Append("SELECT ORDEM_SERVICO.CD_CARTEIRA AS CodigoCarteira, ")
                .Append("       ORDEM_SERVICO.CD_CLIENTE AS CodigoEntidade, ")
                .Append("       ORDEM_SERVICO.CD_FILIAL AS CodigoFilial, ")
                .Append("       ORDEM_SERVICO.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento, ")
                .Append("       ORDEM_SERVICO.CD_ORDEM AS CodigoLancamento, ")
                .Append("       ORDEM_SERVICO.CD_MOEDA AS CodigoMoeda, ")
                .Append("       ORDEM_SERVICO.CD_TABELA_PRECO AS CodigoTabelaPreco, ")
                .Append("       FORMAS_PAGAMENTO.PR_INDICE_VENDA AS PercentualIndiceVenda, ")
                .Append("       FORMAS_PAGAMENTO.NR_METODO_INDICE_VENDA AS MetodoCalculoIndiceVenda ")
                .Append("  FROM DBO.TBL_ORDEM_SERVICO ORDEM_SERVICO WITH (NOLOCK) ")
                .Append("  JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
                .Append("    ON ORDEM_SERVICO.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
                .Append($"WHERE ORDEM_SERVICO.CD_ORDEM = {codigoLancamento}");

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
            // Service orders start from the plain product register price, not the wallet default
            // used by the other documents.
            decimal? valorVenda = ObterValorVendaCadastroProduto(codigoProduto);

            valorVenda = ObterValorVendaTabelaPrecoFilial(codigoProduto, _dadosLancamento.CodigoFormaPagamento) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoEntidade(codigoProduto, ObterMoedaEntidade()) ?? valorVenda;

            // For service orders the special condition comes before the document price table. A
            // document table price therefore overrides a special condition here, the reverse of
            // the other documents.
            valorVenda = ObterValorVendaCondicaoEspecial(codigoProduto) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoLancamento(codigoProduto, _dadosLancamento.CodigoEntidade) ?? valorVenda;

            // Average cost, when non-null, still overrides every earlier source.
            valorVenda = ObterValorCustoMedio(codigoProduto, _dadosLancamento.CodigoFilial) ?? valorVenda;

            // The variation is computed on the chosen value, or on zero if there is none. A null
            // value stays null.
            valorVenda = valorVenda + ObterValorVariacaoTabelaPreco(valorVenda.GetValueOrDefault());

            return valorVenda.GetValueOrDefault();
        }
    }
}
