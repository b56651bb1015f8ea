/*
 * Works out the sale price of a product for a launch (invoice, quote, service order, order or
 * pre-sale) by querying the database directly for each lookup step. The static Criar factory picks
 * a concrete subclass by balance origin, and the constructor loads the launch data once through
 * the subclass's ObterDadosLancamento. Subclasses implement ObterValor and combine the protected
 * lookups: special conditions, price tables of the entity, branch or launch, product registry
 * values and average cost. The price-table lookups also record which table matched in
 * _codigoTabelaPreco, which ObterValorVariacaoTabelaPreco reads later, so a table lookup must run
 * before the variation is asked for.
 */
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Domain Service com a regra de negócio para ao consultar
    /// o valor de venda de um determiando produto 
    /// </summary>
    abstract class ValorVenda
	{
		/// <summary>
		/// Code of the price table that produced the last positive value, written only by
		/// ObterValorVendaTabelaPrecoEntidade, ObterValorVendaTabelaPrecoFilial and
		/// ObterValorVendaTabelaPrecoLancamento; while it is null the variation percentage is zero.
		/// </summary>
		private int? _codigoTabelaPreco;
		/// <summary>
		/// Branch of the logged user; several queries filter price tables by this branch rather
		/// than by the branch stored on the launch.
		/// </summary>
		protected readonly int _codigoFilialLogada;
		protected readonly int _codigoUsuarioLogado;
		/// <summary>
		/// Launch data loaded once in the constructor and read by almost every lookup (entity,
		/// wallet, payment form, currency, price table, sales index).
		/// </summary>
		protected readonly Dominio.Entidades.Flex.ValorVenda.Lancamento _dadosLancamento;

        #region CONSTRUTORES

		/// <summary>
		/// Construtor da classe
		/// </summary>
		/// <param name="codigoLancamento">Código da nota</param>
		/// <param name="codigoFilialLogada">Código da filial logada</param>
		/// <param name="codigoUsuarioLogado">Código do usuário logado</param>
		public ValorVenda(int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
		{
			// Both codes are assigned before ObterDadosLancamento runs, so a subclass
			// implementation can already read them; that call happens during base construction,
			// before the subclass's own constructor body.
			_codigoFilialLogada = codigoFilialLogada;
			_codigoUsuarioLogado = codigoUsuarioLogado;
			_dadosLancamento = ObterDadosLancamento(codigoLancamento);
		}

        #endregion

        #region MÉTODOS ABSTRATOS

		/// <summary>
		/// Indica se deve ser aplicada a cotação da moeda da tabela de preço da entidade
		/// </summary>
		protected abstract bool IsUtilizarCotacaoMoedaTabelaPrecoEntidade();

		/// <summary>
		/// Indica se a moeda deve ser utilizada para filtrar a tabela de preço da entidade
		/// </summary>
		protected abstract bool IsUtilizarMoedaFiltrarTabelaPrecoEntidade();

		/// <summary>
		/// Obtém os dados do lançamento
		/// </summary>
		/// <param name="codigoLancamento">Código do lançamento</param>
		protected abstract Dominio.Entidades.Flex.ValorVenda.Lancamento ObterDadosLancamento(int codigoLancamento);

		/// <summary>
		/// Obtém o valor de venda do produto
		/// </summary>
		/// <param name="codigoProduto">Código do produto</param>
		public abstract decimal ObterValor(int codigoProduto);

        #endregion

        #region MÉTODOS PRIVADOS

		/// <summary>
		/// Indica se a entidade do lançamento utiliza custo médio como preço de venda
		/// </summary>
		/// <returns>true quando utiliza, false quando não</returns>
		private bool IsEntidadeUtilizaCustoMedioPrecoVenda()
		{
			// Each lookup opens and disposes its own repository inside a using block, so no
			// connection is shared between steps.
			using (var repositorio = new RepositorioBase())
			{
				// Reads the entity's flag that decides whether ObterValorCustoMedio looks up the
				// average cost at all.
				var query = string.Format(@"SELECT X_PRECO_VENDA_CUSTO_MEDIO
											  FROM DBO.TBL_ENTIDADES WITH (NOLOCK)
											 WHERE CD_ENTIDADE = {0}", _dadosLancamento.CodigoEntidade);

				try
				{
					return repositorio.BuscarPorQuery<bool>(query);
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém a forma de pagamento de condição especial da entidade
		/// </summary>
		private int? ObterFormaPagamentoCondicaoEspecialEntidade()
		{
			// Without a payment form on the launch there is nothing to match against the entity's
			// special conditions, so no specific form is returned.
			if (!_dadosLancamento.CodigoFormaPagamento.HasValue)
			{
				return null;
			}

			using (var repositorio = new RepositorioBase())
			{
				// Returns the launch's payment form only when the entity has a special condition
				// registered for that same form; otherwise the repository result for no row is
				// returned.
				var sql = new StringBuilder()
							.Append(@"SELECT CD_FORMA_PAGAMENTO ")
							.Append(@"  FROM DBO.TBL_ENTIDADES_CONDICOES_ESPECIAIS WITH (NOLOCK) ")
							.Append(string.Format(@"WHERE CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
							.Append(string.Format(@"  AND CD_FORMA_PAGAMENTO = {0}", _dadosLancamento.CodigoFormaPagamento.Value));

				try
				{
					return repositorio.BuscarPorQuery<int?>(sql.ToString());
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém a forma de pagamento de condição especial geral da entidade
		/// </summary>
		private int? ObterFormaPagamentoCondicaoEspecialGeralEntidade()
		{
			// Looks for a special condition of the entity whose payment form is marked as general,
			// regardless of the payment form chosen on the launch.
			using (var repositorio = new RepositorioBase())
			{
				var sql = new StringBuilder()
							.Append(@"SELECT CONDICOES_ESPECIAIS.CD_FORMA_PAGAMENTO ")
							.Append(@"  FROM DBO.TBL_ENTIDADES_CONDICOES_ESPECIAIS CONDICOES_ESPECIAIS WITH (NOLOCK) ")
							.Append(@"  JOIN DBO.TBL_FINANCEIRO_FORMAS_PAGAMENTO FORMAS_PAGAMENTO WITH (NOLOCK) ")
							.Append(@"    ON CONDICOES_ESPECIAIS.CD_FORMA_PAGAMENTO = FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO ")
							.Append(string.Format(@"WHERE CONDICOES_ESPECIAIS.CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
							.Append(@"   AND FORMAS_PAGAMENTO.X_GERAL_CONDICAO_ESPECIAL = 1");

				try
				{
					return repositorio.BuscarPorQuery<int?>(sql.ToString());
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o padrão de valor de venda da carteira para utilizado subsitituindo
		/// o campo de valor de venda do produto pelo campo valor de venda 2
		/// </summary>
		/// <returns>Nr_Padrao_Valor_Venda da carteira</returns>
		private PadraoValorVendaCarteira ObterPadraoValorVendaCarteira()
		{
			// Reads the wallet's standard that decides which product price column
			// ObterValorVendaCadastroProdutoPadraoCarteira reads.
			using (var repositorio = new RepositorioBase())
			{
				var sql = string.Format(@"SELECT NR_PADRAO_VALOR_VENDA 
										    FROM DBO.TBL_FINANCEIRO_CARTEIRA WITH (NOLOCK) 
										   WHERE CD_CARTEIRA = {0}", _dadosLancamento.CodigoCarteira);

				try
				{
					return repositorio.BuscarPorQuery<PadraoValorVendaCarteira>(sql);
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o valor de variação da tabela de preço
		/// </summary>
		/// <returns>Percentual de variação</returns>
		private decimal ObterPercentualVariacaoTabelaPreco()
		{
			// Depends on _codigoTabelaPreco having been set by an earlier successful price-table
			// lookup on this instance; without one the variation is zero.
			if (_codigoTabelaPreco.HasValue)
			{
				using (var repositorio = new RepositorioBase())
				{
					// The percentage is read for the remembered table restricted to the logged
					// branch, not the launch's branch.
					var query = string.Format(@"SELECT PR_VARIACAO 
										          FROM DBO.TBL_TABELA_PRECOS WITH (NOLOCK) 
										         WHERE CD_TABELA_PRECO = {0}
											       AND CD_FILIAL = {1}", _codigoTabelaPreco.Value, _codigoFilialLogada);
					try
					{
						return repositorio.BuscarPorQuery<decimal>(query);
					}
					catch
					{
						throw;
					}
				}
			}

			return decimal.Zero;
		}

		/// <summary>
		/// Obtém o subgrupo do produto
		/// </summary>
		private int ObterSubgrupoProduto(int codigoProduto)
		{
			// Subgroup is needed by the special-condition query for its second priority tier.
			using (var repositorio = new RepositorioBase())
			{
				var query = string.Format(@"SELECT CD_SUBGRUPO 
										      FROM DBO.TBL_MATERIAIS WITH (NOLOCK) 
										     WHERE CD_MATERIAL = {0}", codigoProduto);

				try
				{
					return repositorio.BuscarPorQuery<int>(query);
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o código da tabela de preço da entidade
		/// </summary>
		private int? ObterTabelaPrecoEntidade()
		{
			using (var repositorio = new RepositorioBase())
			{
				// Table linked directly on the entity record; a null here makes
				// ObterValorVendaTabelaPrecoEntidade fall back to ObterTabelaPrecoEntidadeFilial.
				var query = string.Format(@"SELECT CD_TABELA_PRECO
											  FROM DBO.TBL_ENTIDADES WITH (NOLOCK)
											 WHERE CD_ENTIDADE = {0}", _dadosLancamento.CodigoEntidade);

				try
				{
					return repositorio.BuscarPorQuery<int?>(query);
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o código da tabela de preço da filial da entidade
		/// </summary>
		private int? ObterTabelaPrecoEntidadeFilial()
		{
			using (var repositorio = new RepositorioBase())
			{
				// Fallback table: one linked to the entity through the entity/price-table link and
				// belonging to the logged branch.
				var sql = new StringBuilder()
							.Append(@"SELECT ENTIDADES_TABELA_PRECOS.CD_TABELA_PRECO ")
							.Append(@"  FROM DBO.TBL_ENTIDADES_TABELA_PRECOS ENTIDADES_TABELA_PRECOS WITH (NOLOCK) ")
							.Append(@"  JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ")
							.Append(@"    ON ENTIDADES_TABELA_PRECOS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ")
							.Append(string.Format(@"WHERE ENTIDADES_TABELA_PRECOS.CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
							.Append(string.Format(@"  AND TABELA_PRECOS.CD_FILIAL = {0}", _codigoFilialLogada));

				try
				{
					return repositorio.BuscarPorQuery<int?>(sql.ToString());
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o valor da cotação da moeda informada
		/// </summary>
		/// <returns>Valor da cotação da moeda informada, se a cotação não existir, retorna 1</returns>
		private decimal ObterValorCotacaoMoeda(int? codigoMoeda)
		{
			// A null currency yields a factor of one, so multiplying a price by it leaves the
			// price unchanged.
			if (!codigoMoeda.HasValue)
			{
				return decimal.One;
			}

			using (var repositorio = new RepositorioBase())
			{
				// Takes the most recent positive quotation of the currency, ordered by quotation
				// date descending.
				var query = string.Format(@"SELECT TOP (1) VL_COTACAO 
											  FROM DBO.TBL_FINANCEIRO_MOEDAS_COTACAO WITH (NOLOCK) 
											 WHERE VL_COTACAO > 0 
											   AND CD_MOEDA = {0} 
											 ORDER BY DT_COTACAO DESC", codigoMoeda.Value);

				try
				{
					var cotacao = repositorio.BuscarPorQuery<decimal?>(query.ToString());

					// When no quotation row exists the factor falls back to one, so the price
					// stays in the table's own value.
					return cotacao.HasValue ? cotacao.GetValueOrDefault() : decimal.One;
				}
				catch
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Obtém o código da moeda do cadastro da entidade do lançamento
		/// </summary>
		protected int? ObterMoedaEntidade()
		{
			// Convenience overload using the entity of the current launch.
			return ObterMoedaEntidade(_dadosLancamento.CodigoEntidade);
		}

		/// <summary>
		/// Obtém o código da moeda do cadastro da entidade informada
		/// </summary>
		/// <param name="codigoEntidade">Código da entidade</param>
		protected int? ObterMoedaEntidade(int codigoEntidade)
		{
			using (var repositorio = new RepositorioBase())
			{
				// Currency registered on the entity; may be null, which
				// ObterValorVendaTabelaPrecoLancamento treats as a cue to use the launch's own
				// currency.
				var sql = string.Format(@"SELECT CD_MOEDA 
											FROM DBO.TBL_ENTIDADES WITH (NOLOCK) 
										   WHERE CD_ENTIDADE = {0}", codigoEntidade);

				try
				{
					return repositorio.BuscarPorQuery<int?>(sql);
				}
				catch
				{
					throw;
				}
			}

		}

		/// <summary>
		/// Obtém o valor de variação da tabela de preço
		/// </summary>
		protected decimal ObterValorVariacaoTabelaPreco(decimal valorVendaProduto)
		{
			// Returns only the variation amount, not the adjusted price: for a price of 200 and a
			// table variation of 5, this gives 200 * (5 / 100) = 10.
			var percentoalVariacao = ObterPercentualVariacaoTabelaPreco();

			return valorVendaProduto * (percentoalVariacao / 100);
		}

		/// <summary>
		/// Obtém o valor de venda dependendo da condição especial
		/// </summary>
		protected decimal? ObterValorVendaCondicaoEspecial(int codigoProduto)
		{
			// A general special condition of the entity takes precedence; only when none exists is
			// the launch's own payment form checked against the entity's conditions.
			var codigoFormaPagamento = ObterFormaPagamentoCondicaoEspecialGeralEntidade();
			if (!codigoFormaPagamento.HasValue)
			{
				codigoFormaPagamento = ObterFormaPagamentoCondicaoEspecialEntidade();
			}

			// With no matching payment form at all the method returns null, so the caller moves on
			// to its next pricing source.
			if (codigoFormaPagamento.HasValue)
			{
				// Subgroup is read before building the query because the second tier filters on
				// it.
				var codigoSubgrupo = ObterSubgrupoProduto(codigoProduto);

				using (var repositorio = new RepositorioBase())
				{
					// Three tiers are unioned and the first by PRIORIDADE wins: 1 is a price for
					// this exact product, 2 a price for the product's subgroup, 3 a condition with
					// neither product nor subgroup; only positive prices count. If both a product
					// row of 50 and a subgroup row of 60 exist, 50 is returned.
					var sql = new StringBuilder()
								.Append(@"SELECT TOP (1) VL_VENDA ")
								.Append(@"  FROM ( ")
								.Append(@"           SELECT VL_VENDA, 1 AS PRIORIDADE ")
								.Append(@"             FROM DBO.TBL_ENTIDADES_CONDICOES_ESPECIAIS WITH (NOLOCK) ")
								.Append(string.Format(@"           WHERE CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
								.Append(string.Format(@"             AND CD_FORMA_PAGAMENTO = {0} ", codigoFormaPagamento))
								.Append(string.Format(@"             AND CD_MATERIAL = {0} ", codigoProduto))
								.Append(@"              AND VL_VENDA > 0 ")
								.Append(@"            UNION ALL ")
								.Append(@"           SELECT VL_VENDA, 2 AS PRIORIDADE ")
								.Append(@"             FROM DBO.TBL_ENTIDADES_CONDICOES_ESPECIAIS WITH (NOLOCK) ")
								.Append(string.Format(@"           WHERE CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
								.Append(string.Format(@"             AND CD_FORMA_PAGAMENTO = {0} ", codigoFormaPagamento))
								.Append(string.Format(@"             AND CD_SUBGRUPO = {0} ", codigoSubgrupo))
								.Append(@"              AND VL_VENDA > 0 ")
								.Append(@"            UNION ALL ")
								.Append(@"           SELECT VL_VENDA, 3 AS PRIORIDADE ")
								.Append(@"             FROM DBO.TBL_ENTIDADES_CONDICOES_ESPECIAIS WITH (NOLOCK) ")
								.Append(string.Format(@"           WHERE CD_ENTIDADE = {0} ", _dadosLancamento.CodigoEntidade))
								.Append(string.Format(@"             AND CD_FORMA_PAGAMENTO = {0} ", codigoFormaPagamento))
								.Append(@"              AND CD_SUBGRUPO IS NULL ")
								.Append(@"              AND CD_MATERIAL IS NULL ")
								.Append(@"              AND VL_VENDA > 0 ")
								.Append(@"       ) AS CONDICOES_ESPECIAIS ")
								.Append(@" ORDER BY PRIORIDADE ");

					try
					{
						return repositorio.BuscarPorQuery<decimal?>(sql.ToString());
					}
					catch
					{
						throw;
					}
				}
			}

			// Reached when neither the general nor the launch-specific special payment form
			// exists.
			return null;
		}

		/// <summary>
		/// Obtém o valor de venda do cadastro de produto
		/// </summary>
		protected decimal ObterValorVendaCadastroProduto(int codigoProduto)
		{
			using (var repositorio = new RepositorioBase())
			{
				// Plain sale price from the product registry, with no currency conversion or table
				// logic.
				var query = string.Format(@"SELECT VL_VENDA 
										      FROM DBO.TBL_MATERIAIS WITH (NOLOCK) 
										     WHERE CD_MATERIAL = {0}", codigoProduto);

				try
				{
					return repositorio.BuscarPorQuery<decimal>(query);
				}
				catch
				{
					throw;
				}
			}
		}

        /// <summary>
        /// Obtém o valor de venda do cadastro de produto pelo campo padão da carteira
        /// </summary>
        protected decimal ObterValorVendaCadastroProdutoPadraoCarteira(int codigoProduto)
        {
            using (var repositorio = new RepositorioBase())
            {
                try
                {
                    // Chooses the column by the wallet standard: VL_VENDA_DOIS when the standard
                    // is ValorVendaDois, VL_VENDA for any other value.
                    string campo = ObterPadraoValorVendaCarteira() == PadraoValorVendaCarteira.ValorVendaDois ? "VL_VENDA_DOIS" : "VL_VENDA";

                    var query = string.Format(@"SELECT {0} FROM DBO.TBL_MATERIAIS WITH (NOLOCK) WHERE CD_MATERIAL = {1}", campo, codigoProduto);

                    return repositorio.BuscarPorQuery<decimal>(query);
                }
                catch
                {
                    throw;
                }
            }
        }

		/// <summary>
		/// Obtém o valor de venda da tabela de preço da entidade
		/// </summary>
		protected decimal? ObterValorVendaTabelaPrecoEntidade(int codigoProduto, int? codigoMoeda)
		{
			// Entity's own table first; only when it has none is a table linked to the entity for
			// the logged branch used.
			var codigoTabelaPrecoEntidade = ObterTabelaPrecoEntidade();
			if (!codigoTabelaPrecoEntidade.HasValue)
			{
				codigoTabelaPrecoEntidade = ObterTabelaPrecoEntidadeFilial();
			}

			// With no table from either source the method returns null without querying items.
			if (codigoTabelaPrecoEntidade.HasValue)
			{
				using (var repositorio = new RepositorioBase())
				{
					// The currency filter is added only when the subclass asks for it and a
					// currency was passed; otherwise items of any currency can match.
					var filtroMoedaUtilizar = IsUtilizarMoedaFiltrarTabelaPrecoEntidade() && codigoMoeda.HasValue
													? string.Format(" AND CD_MOEDA = {0} ", codigoMoeda.Value)
													: "";

					var sql = new StringBuilder();
					// The column aliases are the names read back from the result row below.
					sql.Append(@"SELECT TOP (1) CD_MOEDA AS CodigoMoeda, CD_TABELA_PRECO as CodigoTabelaPreco, VL_UNITARIO as ValorUnitario ");
					sql.Append(@"  FROM ( ");
					// Tiers 1 and 2 (matching payment form, with matching wallet and then with no
					// wallet) exist only when the launch has a payment form; tiers 3 and 4 (no
					// payment form, with matching wallet and then with no wallet) are always
					// present.
					if (_dadosLancamento.CodigoFormaPagamento.HasValue)
					{
						sql.Append(@"       SELECT CD_MOEDA, CD_TABELA_PRECO, VL_UNITARIO, 1 AS PRIORIDADE ");
						sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS WITH (NOLOCK) ");
						sql.Append(string.Format(@"       WHERE CD_MATERIAL = {0}", codigoProduto));
						sql.Append(string.Format(@"         AND CD_TABELA_PRECO = {0} ", codigoTabelaPrecoEntidade.Value));
						sql.Append(string.Format(@"         AND CD_CARTEIRA = {0} ", _dadosLancamento.CodigoCarteira));
						sql.Append(string.Format(@"         AND CD_FORMA_PAGAMENTO = {0} ", _dadosLancamento.CodigoFormaPagamento.Value));
						sql.Append(filtroMoedaUtilizar);

						sql.Append(@"        UNION ALL ");

						sql.Append(@"       SELECT CD_MOEDA, CD_TABELA_PRECO, VL_UNITARIO, 2 AS PRIORIDADE ");
						sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS WITH (NOLOCK) ");
						sql.Append(string.Format(@"       WHERE CD_MATERIAL = {0}", codigoProduto));
						sql.Append(string.Format(@"         AND CD_TABELA_PRECO = {0} ", codigoTabelaPrecoEntidade.Value));
						sql.Append(@"          AND CD_CARTEIRA IS NULL ");
						sql.Append(string.Format(@"         AND CD_FORMA_PAGAMENTO = {0} ", _dadosLancamento.CodigoFormaPagamento.Value));
						sql.Append(filtroMoedaUtilizar);

						sql.Append(@"        UNION ALL ");
					}

					sql.Append(@"           SELECT CD_MOEDA, CD_TABELA_PRECO, VL_UNITARIO, 3 AS PRIORIDADE ");
					sql.Append(@"             FROM DBO.TBL_TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(string.Format(@"           WHERE CD_MATERIAL = {0}", codigoProduto));
					sql.Append(string.Format(@"             AND CD_TABELA_PRECO = {0} ", codigoTabelaPrecoEntidade.Value));
					sql.Append(string.Format(@"             AND CD_CARTEIRA = {0} ", _dadosLancamento.CodigoCarteira));
					sql.Append(@"              AND CD_FORMA_PAGAMENTO IS NULL ");
					sql.Append(filtroMoedaUtilizar);

					sql.Append(@"            UNION ALL ");

					sql.Append(@"           SELECT CD_MOEDA, CD_TABELA_PRECO, VL_UNITARIO, 4 AS PRIORIDADE ");
					sql.Append(@"             FROM DBO.TBL_TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(string.Format(@"           WHERE CD_MATERIAL = {0}", codigoProduto));
					sql.Append(string.Format(@"             AND CD_TABELA_PRECO = {0} ", codigoTabelaPrecoEntidade.Value));
					sql.Append(@"              AND CD_CARTEIRA IS NULL ");
					sql.Append(@"              AND CD_FORMA_PAGAMENTO IS NULL ");
					sql.Append(filtroMoedaUtilizar);

					sql.Append(@"       ) AS TABELA_PRECO ");
					// TOP (1) with this ordering returns the most specific tier that has a row.
					sql.Append(@" ORDER BY PRIORIDADE ");

					try
					{
						// The untyped query result exposes the aliased columns; a missing row
						// gives null.
						var tabelaPreco = repositorio.BuscarPorQuery(sql.ToString());
						// A missing row, a null price or a non-positive price all fall through to
						// the null return; there is no retry with a less specific tier here.
						if ((tabelaPreco?.ValorUnitario ?? 0) > 0)
						{
							// Remembers the matched table so a later ObterValorVariacaoTabelaPreco
							// uses its variation percentage.
							_codigoTabelaPreco = (int)tabelaPreco.CodigoTabelaPreco;
							var valorVenda = (decimal)tabelaPreco.ValorUnitario;

							// The subclass decides whether the table's currency quotation is
							// applied.
							if (IsUtilizarCotacaoMoedaTabelaPrecoEntidade())
							{
								int? codigoMoedaTabelaPreco = tabelaPreco.CodigoMoeda;
								var cotacaoMoedaTabelaPreco = ObterValorCotacaoMoeda(codigoMoedaTabelaPreco);

								// Converts by multiplying: a unit price of 10 in a currency quoted
								// at 5.2 becomes 52; a table item without currency keeps 10.
								valorVenda = valorVenda * cotacaoMoedaTabelaPreco;
							}

							return valorVenda;
						}
					}
					catch
					{
						throw;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Obtém o valor de venda da tabela de preço da filial do lançamento
		/// </summary>
		protected decimal? ObterValorVendaTabelaPrecoFilial(int codigoProduto, int? codigoFormaPagamento)
		{
			// Uses the branch stored on the launch, through the branch's registered price table,
			// unlike the entity and launch lookups that filter by the logged branch.
			using (var repositorio = new RepositorioBase())
			{
				var sql = new StringBuilder();
				sql.Append(@"SELECT TOP (1) CD_MOEDA AS CodigoMoeda, CD_TABELA_PRECO as CodigoTabelaPreco, VL_UNITARIO as ValorUnitario ");
				sql.Append(@"  FROM ( ");
				// Tier 1 (matching payment form) is only built when a payment form is passed; tier
				// 2 (no payment form) is always present.
				if (codigoFormaPagamento.HasValue)
				{
					sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, FILIAIS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 1 AS PRIORIDADE ");
					sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
					sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
					sql.Append(@"         JOIN DBO.TBL_EMPRESAS_FILIAIS FILIAIS WITH (NOLOCK) ");
					sql.Append(@"           ON TABELA_PRECOS.CD_TABELA_PRECO = FILIAIS.CD_TABELA_PRECO ");
					sql.Append(string.Format(@"       WHERE FILIAIS.CD_FILIAL = {0} ", _dadosLancamento.CodigoFilial));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_MATERIAL = {0} ", codigoProduto));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO = {0} ", codigoFormaPagamento.Value));
					// Non-positive prices are excluded in SQL so a lower tier can still supply a
					// positive one.
					sql.Append(@"          AND TABELA_PRECOS_ITENS.VL_UNITARIO > 0 ");

					sql.Append(@"        UNION ALL ");
				}

				sql.Append(@"           SELECT TABELA_PRECOS_ITENS.CD_MOEDA, FILIAIS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 2 AS PRIORIDADE ");
				sql.Append(@"             FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
				sql.Append(@"             JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
				sql.Append(@"               ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
				sql.Append(@"             JOIN DBO.TBL_EMPRESAS_FILIAIS FILIAIS WITH (NOLOCK) ");
				sql.Append(@"               ON TABELA_PRECOS.CD_TABELA_PRECO = FILIAIS.CD_TABELA_PRECO ");
				sql.Append(string.Format(@"           WHERE FILIAIS.CD_FILIAL = {0} ", _dadosLancamento.CodigoFilial));
				sql.Append(string.Format(@"             AND TABELA_PRECOS_ITENS.CD_MATERIAL = {0} ", codigoProduto));
				sql.Append(@"              AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO IS NULL ");
				sql.Append(@"              AND TABELA_PRECOS_ITENS.VL_UNITARIO > 0 ");

				sql.Append(@"       ) AS TABELA_PRECO_FILIAL ");
				sql.Append(@" ORDER BY PRIORIDADE ");

				try
				{
					var tabelaPreco = repositorio.BuscarPorQuery(sql.ToString());
					// Same guard as the other table lookups: null row or non-positive price gives
					// null.
					if ((tabelaPreco?.ValorUnitario ?? 0d) > 0d)
					{
						// Records the branch's table as the one whose variation applies.
						_codigoTabelaPreco = (int)tabelaPreco.CodigoTabelaPreco;
						var valorVenda = (decimal)tabelaPreco.ValorUnitario;
						int? codigoMoeda = tabelaPreco.CodigoMoeda;
						// Here the quotation is always applied, with no subclass switch.
						var cotacaoMoeda = ObterValorCotacaoMoeda(codigoMoeda);

						valorVenda = valorVenda * cotacaoMoeda;

						return valorVenda;
					}
				}
				catch
				{
					throw;
				}
			}

			return null;
		}

		/// <summary>
		/// Obtém o valor de venda da tabela de preço informada no lançamento
		/// </summary>
		protected decimal? ObterValorVendaTabelaPrecoLancamento(int codigoProduto, int? codigoCliente)
		{
			// Without a price table on the launch this source has nothing to read.
			if (!_dadosLancamento.CodigoTabelaPreco.HasValue)
			{
				return null;
			}

			// With a client code, that client's registered currency is preferred, falling back to
			// the launch's currency when the client has none; without a client code the launch's
			// currency is used directly.
			var codigoMoedaUtilizar = !codigoCliente.HasValue
											? _dadosLancamento.CodigoMoeda
											: ObterMoedaEntidade(codigoCliente.Value) ?? _dadosLancamento.CodigoMoeda;

			using (var repositorio = new RepositorioBase())
			{
				// Filter restricts the tiered branches to the chosen currency when one exists.
				var filtroMoedaUtilizar = codigoMoedaUtilizar.HasValue
											? string.Format(" AND CD_MOEDA = {0} ", codigoMoedaUtilizar.Value)
											: "";

				var sql = new StringBuilder();
				sql.Append(@"SELECT TOP (1) CD_MOEDA AS CodigoMoeda, CD_TABELA_PRECO as CodigoTabelaPreco, VL_UNITARIO as ValorUnitario ");
				sql.Append(@"  FROM ( ");
				// The tiered search runs when there is a currency or a payment form; with neither,
				// a single untiered query on the table, product and logged branch is built
				// instead.
				if (codigoMoedaUtilizar.HasValue || _dadosLancamento.CodigoFormaPagamento.HasValue)
				{
					// Tiers 1 and 2 (matching payment form, with matching wallet and then with no
					// wallet) require a payment form on the launch.
					if (_dadosLancamento.CodigoFormaPagamento.HasValue)
					{
						sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, TABELA_PRECOS_ITENS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 1 AS PRIORIDADE ");
						sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
						sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
						sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
						sql.Append(string.Format(@"       WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
						sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
						sql.Append(string.Format(@"         AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
						sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_CARTEIRA = {0} ", _dadosLancamento.CodigoCarteira));
						sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO = {0} ", _dadosLancamento.CodigoFormaPagamento.Value));
						sql.Append(filtroMoedaUtilizar);

						sql.Append(@"        UNION ALL ");

						sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, TABELA_PRECOS_ITENS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 2 AS PRIORIDADE ");
						sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
						sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
						sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
						sql.Append(string.Format(@"       WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
						sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
						sql.Append(string.Format(@"         AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
						sql.Append(@"          AND TABELA_PRECOS_ITENS.CD_CARTEIRA IS NULL ");
						sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO = {0} ", _dadosLancamento.CodigoFormaPagamento.Value));
						sql.Append(filtroMoedaUtilizar);

						sql.Append(@"        UNION ALL ");
					}

					// Tier 3 matches the wallet with no payment form; tier 4 has neither wallet
					// nor payment form.
					sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, TABELA_PRECOS_ITENS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 3 AS PRIORIDADE ");
					sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
					sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
					sql.Append(string.Format(@"       WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
					sql.Append(string.Format(@"         AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_CARTEIRA = {0} ", _dadosLancamento.CodigoCarteira));
					sql.Append(@"          AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO IS NULL ");
					sql.Append(filtroMoedaUtilizar);

					sql.Append(@"        UNION ALL ");

					sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, TABELA_PRECOS_ITENS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 4 AS PRIORIDADE ");
					sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
					sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
					sql.Append(string.Format(@"       WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
					sql.Append(string.Format(@"         AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
					sql.Append(@"          AND TABELA_PRECOS_ITENS.CD_CARTEIRA IS NULL ");
					sql.Append(@"          AND TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO IS NULL ");
				}
				else
				{
					// Fallback branch: any item of the launch's table for this product at the
					// logged branch, with no wallet, payment form or currency filter.
					sql.Append(@"       SELECT TABELA_PRECOS_ITENS.CD_MOEDA, TABELA_PRECOS_ITENS.CD_TABELA_PRECO, TABELA_PRECOS_ITENS.VL_UNITARIO, 1 AS PRIORIDADE ");
					sql.Append(@"         FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
					sql.Append(@"         JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
					sql.Append(@"           ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
					sql.Append(string.Format(@"       WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
					sql.Append(string.Format(@"         AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
					sql.Append(string.Format(@"         AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
				}

				sql.Append(@"       ) AS TABELA_PRECO ");
				sql.Append(@" ORDER BY PRIORIDADE ");

				try
				{
					var tabelaPreco = repositorio.BuscarPorQuery(sql.ToString());
					// Null row or non-positive price gives null.
					if ((tabelaPreco?.ValorUnitario ?? 0) > 0)
					{
						// Records the launch's table so the variation lookup uses it.
						_codigoTabelaPreco = (int)tabelaPreco.CodigoTabelaPreco;
						var valorVenda = (decimal)tabelaPreco.ValorUnitario;

						// The quotation is applied under the same condition that chose the tiered
						// query; the untiered fallback returns the raw table price.
						if (codigoMoedaUtilizar.HasValue || _dadosLancamento.CodigoFormaPagamento.HasValue)
						{
							int? codigoMoedaTabelaPreco = tabelaPreco.CodigoMoeda;
							var cotacaoMoedaTabelaPreco = ObterValorCotacaoMoeda(codigoMoedaTabelaPreco);

							valorVenda = valorVenda * cotacaoMoedaTabelaPreco;
						}

						return valorVenda;
					}
				}
				catch
				{
					throw;
				}
			}

			return null;
		}

		/// <summary>
		/// Obtém o valor de venda da tabela de preço informada no lançamento em cotação
		/// </summary>
		protected decimal? ObterValorVendaTabelaPrecoLancamentoCotacao(int codigoProduto)
		{
			// Without a price table on the launch there is nothing to quote from.
			if (!_dadosLancamento.CodigoTabelaPreco.HasValue)
			{
				return null;
			}

			using (var repositorio = new RepositorioBase())
			{
				var sql = new StringBuilder();
				// Single query with no priority tiers: wallet, payment form and currency may each
				// match exactly or be null on the item.
				sql.Append(@"SELECT TOP (1) TABELA_PRECOS_ITENS.CD_MOEDA AS CodigoMoeda, TABELA_PRECOS_ITENS.CD_TABELA_PRECO as CodigoTabelaPreco, TABELA_PRECOS_ITENS.VL_UNITARIO as ValorUnitario ");
				sql.Append(@"  FROM DBO.TBL_TABELA_PRECOS_ITENS TABELA_PRECOS_ITENS WITH (NOLOCK) ");
				sql.Append(@"  JOIN DBO.TBL_TABELA_PRECOS TABELA_PRECOS WITH (NOLOCK) ");
				sql.Append(@"    ON TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TABELA_PRECOS.CD_TABELA_PRECO ");
				sql.Append(string.Format(@"WHERE TABELA_PRECOS_ITENS.CD_MATERIAL = {0}", codigoProduto));
				sql.Append(string.Format(@"  AND TABELA_PRECOS_ITENS.CD_TABELA_PRECO = {0} ", _dadosLancamento.CodigoTabelaPreco.Value));
				sql.Append(string.Format(@"  AND TABELA_PRECOS.CD_FILIAL = {0} ", _codigoFilialLogada));
				sql.Append(string.Format(@"  AND (TABELA_PRECOS_ITENS.CD_CARTEIRA = {0} OR TABELA_PRECOS_ITENS.CD_CARTEIRA IS NULL) ", _dadosLancamento.CodigoCarteira));
				// A launch without payment form or currency puts 0 in the filter, so in practice
				// rows with a null column or with code 0 match.
				sql.Append(string.Format(@"  AND (TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO = {0} OR TABELA_PRECOS_ITENS.CD_FORMA_PAGAMENTO IS NULL) ", _dadosLancamento.CodigoFormaPagamento ?? 0));
				sql.Append(string.Format(@"  AND (TABELA_PRECOS_ITENS.CD_MOEDA = {0} OR TABELA_PRECOS_ITENS.CD_MOEDA IS NULL) ", _dadosLancamento.CodigoMoeda ?? 0));

				try
				{
					var tabelaPreco = repositorio.BuscarPorQuery(sql.ToString());
					// Unlike the other table lookups this one never writes _codigoTabelaPreco, so
					// a following variation lookup uses whatever table an earlier lookup recorded,
					// or none.
					if ((tabelaPreco?.ValorUnitario ?? 0) > 0)
					{
						var valorVenda = (decimal)tabelaPreco.ValorUnitario;
						int? codigoMoedaTabelaPreco = tabelaPreco.CodigoMoeda;
						// The item's currency quotation is always applied; a null currency gives a
						// factor of one.
						var cotacaoMoedaTabelaPreco = ObterValorCotacaoMoeda(codigoMoedaTabelaPreco);

						valorVenda = valorVenda * cotacaoMoedaTabelaPreco;

						return valorVenda;
					}
				}
				catch
				{
					throw;
				}
			}

			return null;
		}

		/// <summary>
		/// Obtém o valor de custo médio do produto
		/// </summary>
		/// <param name="codigoProduto">Código do produto</param>
		/// <param name="codigoFilial">Código da filial</param>
		/// <returns>Valor de custo médio do produto na filial informada</returns>
		protected decimal? ObterValorCustoMedio(int codigoProduto, int codigoFilial)
		{
			// Average cost is only considered when the entity's flag allows it; otherwise null is
			// returned without touching stock data.
			if (IsEntidadeUtilizaCustoMedioPrecoVenda())
			{
				using (var repositorio = new RepositorioBase())
				{
					// Reads the positive average cost of the product at the given branch, which
					// may differ from the logged branch.
					var sql = new StringBuilder()
								.Append(@"SELECT VL_CUSTO_MEDIO ")
								.Append(@"  FROM DBO.TBL_MATERIAIS_ESTOQUE WITH (NOLOCK) ")
								.Append(string.Format(@"WHERE CD_MATERIAL = {0} ", codigoProduto))
								.Append(string.Format(@"  AND CD_FILIAL = {0} ", codigoFilial))
								.Append(@"   AND VL_CUSTO_MEDIO > 0");

					try
					{
						return repositorio.BuscarPorQuery<decimal?>(sql.ToString());
					}
					catch
					{
						throw;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Obtém o valor de índice de venda da forma de pagamento
		/// </summary>
		/// <param name="valorVendaProduto">Valor venda do produto</param>
		protected decimal ObterValorIndiceVendaFormaPagamento(decimal valorVendaProduto)
		{
			// Needs a calculation method on the launch and a non-zero percentage; otherwise the
			// index adds nothing.
			if (_dadosLancamento.MetodoCalculoIndiceVenda.HasValue && _dadosLancamento.PercentualIndiceVenda != decimal.Zero)
			{
				// A positive percentage always applies; a negative one applies only with the
				// ValorUnitario method. For a price of 100 and -10 percent, ValorUnitario gives
				// -10 while another method gives 0.
				if (_dadosLancamento.MetodoCalculoIndiceVenda.Value == MetodoCalculoIndiceVenda.ValorUnitario || _dadosLancamento.PercentualIndiceVenda > decimal.Zero)
				{
					// Returns the index amount, not the adjusted price: 100 at 3 percent gives 3.
					return valorVendaProduto * (_dadosLancamento.PercentualIndiceVenda / 100);
				}
			}

			return decimal.Zero;
		}

		#endregion

        #region MÉTODOS ESTÁTICOS

		/// <summary>
		/// Cria intancia da classe, utilizando origem do saldo que é informada no lançamento para
		/// ser utilizada na classe
		/// </summary>
		/// <param name="origem">Origem do saldo do lançamento</param>
		/// <param name="codigoLancamento">Código do lançamento</param>
		/// <param name="codigoFilialLogada">Código da filial logada</param>
		/// <param name="codigoUsuarioLogado">Código do usuário logado</param>
		public static ValorVenda Criar(OrigemSaldoFlex origem, int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
		{
			// Maps each balance origin to its concrete subclass; the constructor of that subclass
			// loads the launch immediately.
			switch (origem)
			{
				case OrigemSaldoFlex.NotaFaturamento:
					return new ValorVendaNotaFaturamento(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado);

				case OrigemSaldoFlex.Orcamento:
					return new ValorVendaOrcamento(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado);

				case OrigemSaldoFlex.OrdemServico:
					return new ValorVendaOrdemServico(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado);

				case OrigemSaldoFlex.Pedido:
					return new ValorVendaPedido(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado);

				case OrigemSaldoFlex.PreVenda:
					return new ValorVendaPreVenda(codigoLancamento, codigoFilialLogada, codigoUsuarioLogado);

				default:
					// Any origin outside the five handled cases raises a FlexException instead of
					// returning null.
					throw new FlexException("Origem de saldo inexistente");
			}
		}

        #endregion
    }
}
