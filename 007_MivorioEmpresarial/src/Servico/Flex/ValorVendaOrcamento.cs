using Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda;
using Mivorio.Empresarial.Repositorio;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Classe responsável por obter o valor de venda para itens adicionados na tabela "TBL_ORCAMENTOS_ITENS".
    /// </summary>
    internal sealed class ValorVendaOrcamento : ValorVenda
    {
        /// <summary>
        /// Construtor Padrão da classe "ValorVendaOrcamento".
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento para qual será obtido o valor de venda dos itens.</param>
        /// <param name="codigoFilialLogada">Código da filial logada no sistema.</param>
        /// <param name="codigoUsuarioLogado">Código do usuário logado no sistema.</param>
        public ValorVendaOrcamento(int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
            : base(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado)
        {
        }

        /// <summary>
        /// Informa se deve ser utilizada a cotação da moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da utilização da cotação da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade()
        {
            // Quotes convert customer price table prices by the sale currency's quotation.
            // Invoices and pre-sales do not.
            return true;
        }

        /// <summary>
        /// Informa se deve ser filtrada a moeda de venda em tabela de preço da entidade.
        /// </summary>
        /// <returns>Estado da filtragem da moeda de venda em tabela de preço da entidade.</returns>
        protected override bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade()
        {
            // The customer price table lookup is not narrowed to the quote's currency.
            return false;
        }

        /// <summary>
        /// Obtém dados do Lancamento.
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento.</param>
        /// <returns>Dados do Lançamento.</returns>
        protected override Lancamento ObterDadosLancamento(int codigoLancamento)
        {
            RepositorioBase repositorioBase = new RepositorioBase();
            // Quotes read CD_ENTIDADE and key on CD_ORCAMENTO, unlike the other documents. The
            // inner join drops quotes whose payment method is missing.
            StringBuilder instrucaoSql = new StringBuilder()
                .Append("SELECT ORCAMENTOS.CD_CARTEIRA AS CodigoCarteira, ")
                .Append("       ORCAMENTOS.CD_ENTIDADE AS CodigoEntidade, ")
                .Append("       ORCAMENTOS.CD_FILIAL AS CodigoFilial, ")
                .Append("       ORCAMENTOS.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento, ")
                .Append("       ORCAMENTOS.CD_ORCAMENTO AS CodigoLancamento, ")
                .Append("       ORCAMENTOS.CD_MOEDA AS CodigoMoeda, ")
                .Append("       ORCAMENTOS.CD_TABELA_PRECO AS CodigoTabelaPreco, ")
                .Append("       FORMAS_PAGAMENTO.PR_INDICE_VENDA AS PercentualIndiceVenda, ")
                .Append("       FORMAS_PAGAMENTO.NR_METODO_INDICE_VENDA AS MetodoCalculoIndiceVenda ")
                .Append("  FROM DBO.TBL_ORCAMENTOS ORCAMENTOS WITH (NOLOCK) ")
                .Append("  JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
                .Append("    ON ORCAMENTOS.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
                .Append($"WHERE ORCAMENTOS.CD_ORCAMENTO = {codigoLancamento}");

            // The catch only rethrows, and the finally still disposes the repository.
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
            // Non-null results override earlier ones, so each later source has priority over those
            // before it.
            decimal? valorVenda = ObterValorVendaCadastroProdutoPadraoCarteira(codigoProduto);

            valorVenda = ObterValorVendaTabelaPrecoFilial(codigoProduto, _dadosLancamento.CodigoFormaPagamento) ?? valorVenda;

            valorVenda = ObterValorVendaTabelaPrecoEntidade(codigoProduto, ObterMoedaEntidade()) ?? valorVenda;

            // Quotes consult the document's own price table only when one is set. Without one,
            // both document table steps are skipped and the customer or branch value stands.
            if (_dadosLancamento.CodigoTabelaPreco.HasValue)
            {
                valorVenda = ObterValorVendaTabelaPrecoLancamento(codigoProduto, _dadosLancamento.CodigoEntidade) ?? valorVenda;
                // The quotation-based document table price is applied after the plain one, so it
                // takes precedence when both return a value.
                valorVenda = ObterValorVendaTabelaPrecoLancamentoCotacao(codigoProduto) ?? valorVenda;
            }

            valorVenda = ObterValorVendaCondicaoEspecial(codigoProduto) ?? valorVenda;

            // Average cost, when present, overrides every earlier source, including the document
            // table and special condition.
            valorVenda = ObterValorCustoMedio(codigoProduto, _dadosLancamento.CodigoFilial) ?? valorVenda;

            // The variation is based on the chosen value, or on zero when none was found. A null
            // valorVenda stays null after the addition.
            valorVenda = valorVenda + ObterValorVariacaoTabelaPreco(valorVenda.GetValueOrDefault());

            // A quote with no price from any source yields 0.
            return valorVenda.GetValueOrDefault();
        }
    }
}
