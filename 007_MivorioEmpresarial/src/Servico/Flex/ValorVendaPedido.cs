namespace Mivorio.Empresarial.Servico.Flex
{
    using Mivorio.Empresarial.Dominio.Entidades.Flex.ValorVenda;
    using System.Text;
    using Mivorio.Empresarial.Repositorio;

    /// <summary>
    /// Valor baseado no pedido
    /// </summary>
    internal sealed class ValorVendaPedido : ValorVenda
    {
        #region Construtores

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="codigoFilialLogada"></param>
        /// <param name="codigoUsuarioLogado"></param>
        public ValorVendaPedido(
            int codigoLancamento,
            int codigoFilialLogada,
            int codigoUsuarioLogado)
            : base(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado)
        {

        }

        #endregion

        #region Métodos

        #region IsUtilizarCotacaoMoedaTabelaPrecoEntidade

        /// <summary>
        /// Utilizar cotação com a moeda da tabela de preço no pedido?
        /// </summary>
        /// <returns>Resultado da pesquisa</returns>
        protected override bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade()
        {
            // Utilizar a cotação com a moeda da tabela de preço
            return true;
        }

        #endregion

        #region IsUtilizarMoedaFiltrarTabelaPrecoEntidade

        /// <summary>
        /// Utilizar moeda para filtrar tabela de preço entidade no pedido?
        /// </summary>
        /// <returns>Resultado da pesquisa</returns>
        protected override bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade()
        {
            // Utilizar a moeda do lançamento para filtrar os itens da tabela price entidade
            return true;
        }

        #endregion

        #region ObterDadosLancamento

        /// <summary>
        /// Obter dados do lançamento
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento</param>
        /// <returns>Dados do lançamento pesquisado</returns>
        protected override Lancamento ObterDadosLancamento(int codigoLancamento)
        {
            //Criar repositório
            RepositorioBase fabricaRepositorio = new RepositorioBase();

            //Construir SQL
            StringBuilder sbSql = new StringBuilder()
                .Append("SELECT PEDIDOS.CD_CARTEIRA AS CodigoCarteira, ")
                .Append("       PEDIDOS.CD_CLIENTE AS CodigoEntidade, ")
                .Append("       PEDIDOS.CD_FILIAL AS CodigoFilial, ")
                .Append("       PEDIDOS.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento, ")
                .Append("       PEDIDOS.CD_PEDIDO AS CodigoLancamento, ")
                .Append("       PEDIDOS.CD_MOEDA AS CodigoMoeda, ")
                .Append("       PEDIDOS.CD_TABELA_PRECO AS CodigoTabelaPreco, ")
                .Append("       FORMAS_PAGAMENTO.PR_INDICE_VENDA AS PercentualIndiceVenda, ")
                .Append("       FORMAS_PAGAMENTO.NR_METODO_INDICE_VENDA AS MetodoCalculoIndiceVenda ")
                .Append("  FROM DBO.TBL_PEDIDOS PEDIDOS WITH (NOLOCK) ")
                .Append("  JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
                .Append("    ON PEDIDOS.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
                .Append(string.Format("WHERE PEDIDOS.CD_PEDIDO = {0}", codigoLancamento));

            // The repository is disposed in finally whether the query succeeds or throws; the
            // catch only rethrows, so the original exception and stack trace reach the caller
            // unchanged. The order code is formatted straight into the SQL text, and the inner
            // JOIN means an order whose payment method has no matching row in the payment-methods
            // table returns no data.
            try
            {
                //Pesquisar dados no pedido
                return fabricaRepositorio.BuscarPorQuery<Lancamento>(sbSql.ToString());
            }
            catch
            {
                //Relançar exceção gerada
                throw;
            }
            finally
            {
                //Finalizar repositório
                fabricaRepositorio.Dispose();
            }
        }

        #endregion

        #region ObterValor

        /// <summary>
        /// Obter valor de venda do produto
        /// </summary>
        /// <param name="codigoProduto">Código do produto</param>
        /// <returns>Valor</returns>
        public override decimal ObterValor(int codigoProduto)
        {
            //Obter valor padrão do cadastro de produto (variação padrão produto/flex vendas x entidade)
            decimal valor = ObterValorVendaCadastroProdutoPadraoCarteira(codigoProduto);

            //Obter valor na tabela price pessoa
            decimal? valorPessoa = ObterValorVendaTabelaPrecoEntidade(codigoProduto, ObterMoedaEntidade());

            //Se o valor pessoa foi pesquisado, então atualizar o valor
            valor = valorPessoa ?? valor;

            //Se tabela preço foi informada atualizar o valor, caso contrário obter pela tabela price filial pelo
            //condição pagamento na tela de processos no flex
            if (_dadosLancamento.CodigoTabelaPreco.HasValue)
            {
                //Obter valor na tabela price pedido
                decimal? valorPedido = ObterValorVendaTabelaPrecoLancamento(codigoProduto, _dadosLancamento.CodigoEntidade);

                //Se valor foi pesquisado, atualizar valor
                valor = valorPedido ?? valor;

                //Obter valor na tabela price pedido
                decimal? valorPedidoCotacao = ObterValorVendaTabelaPrecoLancamentoCotacao(codigoProduto);

                //Se valor foi pesquisado, atualizar valor, caso contrário manter valor pedido ou pessoa, ou atualizar com valor cadastro produto
                valor = valorPedidoCotacao ?? valorPedido ?? valorPessoa ?? ObterValorVendaCadastroProduto(codigoProduto);
            }
            else
            {
                //Obter valor na tabela price da filial pelo condição pagamento, caso não seja encontrado manter valor
                //atual
                valor = ObterValorVendaTabelaPrecoFilial(codigoProduto, _dadosLancamento.CodigoFormaPagamento) ?? valor;
            }

            //Obter valor na tabela price condição especial
            decimal? valorCondicaoEspecial = ObterValorVendaCondicaoEspecial(codigoProduto);

            //Se valor foi pesquisado, atualizar valor
            valor = valorCondicaoEspecial ?? valor;

            //Obter custo médio para complementar a informação
            decimal? custoMedio = ObterValorCustoMedio(codigoProduto, _dadosLancamento.CodigoFilial);

            //Se o custo médio foi encontrado, usá-lo no lugar do valor
            valor = custoMedio ?? valor;

            //Somar valor do índice venda da forma de pagamento
            valor += ObterValorIndiceVendaFormaPagamento(valor);

            //Atualizar valor com adicional da troca
            valor += ObterValorAdicionalTroca(codigoProduto);

            //Retornar valor (preco) + variação
            return valor + ObterValorVariacaoTabelaPreco(valor);
        }

        #endregion

        #region IsTipoPedidoPermiteTroca

        /// <summary>
        /// Tipo de pedido permite troca?
        /// </summary>
        /// <returns>Resultado da pesquisa</returns>
        private bool IsTipoPedidoPermiteTroca()
        {
            //Criar repositório
            RepositorioBase fabricaRepositorio = new RepositorioBase();

            //Construir SQL
            StringBuilder sbSql = new StringBuilder()
                .Append("SELECT TIPO_PEDIDO.X_PERMITE_TROCA ")
                .Append("  FROM DBO.TBL_PEDIDOS PEDIDOS WITH (NOLOCK) ")
                .Append("  JOIN DBO.TBL_TIPO_PEDIDO TIPO_PEDIDO WITH (NOLOCK) ")
                .Append("    ON PEDIDOS.CD_TIPO_PEDIDO = TIPO_PEDIDO.CD_TIPO_PEDIDO ")
                .Append(string.Format("WHERE PEDIDOS.CD_PEDIDO = {0} ", _dadosLancamento.CodigoLancamento));

            // Reads the trade-in flag from the order's type through an inner join, so an order
            // without a matching order type yields no row. What the repository returns for bool in
            // that case is decided by BuscarPorQuery, not here. NOLOCK reads may see uncommitted
            // changes to the order or its type.
            try
            {
                //Pesquisar valor
                return fabricaRepositorio.BuscarPorQuery<bool>(sbSql.ToString());
            }
            catch
            {
                //Relançar exceção gerada
                throw;
            }
            finally
            {
                //Finalizar repositório
                fabricaRepositorio.Dispose();
            }
        }

        #endregion

        #region ObterValorAdicionalTroca

        /// <summary>
        /// Obter valor de quando um pedido for do tipo troca, caso não seja retorna zero
        /// </summary>
        /// <param name="codigoProduto">Código produto</param>
        /// <returns>Valor adicional troca pesquisado</returns>
        private decimal ObterValorAdicionalTroca(int codigoProduto)
        {
            // The trade-in surcharge applies only when the order's type allows trade-in; otherwise
            // the method returns zero, so ObterValor adds nothing. The type check runs a query on
            // every call, once per product priced.
            if (IsTipoPedidoPermiteTroca())
            {
                //Criar repositório
                RepositorioBase fabricaRepositorio = new RepositorioBase();

                //Construir SQL
                string sql = string.Format("SELECT SUM(VL_ADICIONAL_TROCA) FROM TBL_MATERIAIS_ITEM_TROCA WHERE CD_MATERIAL = {0}", codigoProduto);

                // SUM adds every trade-in surcharge row registered for the material, so two rows
                // of 5 and 3 add 8 to the price. With no rows SUM yields NULL, and how that
                // becomes a decimal is left to BuscarPorQuery. The repository is disposed in
                // finally on both success and failure.
                try
                {
                    //Pesquisar valor
                    return fabricaRepositorio.BuscarPorQuery<decimal>(sql);
                }
                catch
                {
                    //Relançar exceção gerada
                    throw;
                }
                finally
                {
                    //Finalizar repositório
                    fabricaRepositorio.Dispose();
                }
            }

            // Zero keeps the running value unchanged when the order type does not allow trade-in.
            return 0;
        }

        #endregion

        #endregion
    }
}
