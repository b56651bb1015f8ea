/*
 * Downloads orders from the PluggTo API and writes them into the local order tables. Each order
 * either updates the local order already linked to it through a PedidoBaixadoMercos record, or
 * becomes a new order with its customer, payment method, wallet (Carteira), shipment, payments,
 * installments and a new link record. Integrar must run first, because DefinirPropriedades sets
 * the static configuration, API client and item service that every other method reads. Customers,
 * payment methods, wallets and intervals that don't exist yet are inserted and then queried again
 * to get their generated codes. _listaMultiplasFormasPagamentos holds the per-payment rows of an
 * order that has several payments, and is cleared after each order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Exceptions;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Faturamento;
using IntegradorPluggTo;
using IntegradorPluggTo.Contracts.NotificatrionHandle;
using IntegradorPluggTo.Entities.NotificationHandle;
using IntegradorPluggTo.Entities.Order;
using IntegradorPluggTo.Enums;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using LinqToDB;
using Carteira = Mivorio.Empresarial.BD.Tabelas.Finaceiro.Carteira;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
	/// <summary>
	/// Every field is static, so each call to Integrar replaces the configuration and API client
	/// for all methods, and every caller shares the same payment list.
	/// </summary>
	public static class IntegracaoPedidoServico
	{
		/// <summary>
		/// Holds the database context, company, branch, user, date window and logging used by every
		/// method; it is set once per Integrar call.
		/// </summary>
		private static DadosConfiguracoesPluggto _configuracao;
		private static IntegrationPluggTo _requisicaoApi;
		/// <summary>
		/// Writes order items for both the update path and the create path, using the same
		/// configuration.
		/// </summary>
		private static IntegracaoPedidoItemServico _integracaoPedidoItemServico;

		public static void Integrar(DadosConfiguracoesPluggto configuracao)
		{
			try
			{
				DefinirPropriedades(configuracao);

				// The ecommerce statuses are compared as ints so they can be matched against the
				// StatusGlobal column inside the query.
				var statusEcommerceFinalizados = StatusFinalizados().Select(x => (int)x).ToList();

				var codigosStatusFinalizados = _configuracao.Contexto.BuscarTodosRegistros<StatusGlobal>(x =>
						statusEcommerceFinalizados.Contains((int)x.CodigoStatusEcommerce))
					.Select(x => x.Codigo)
					.ToList();

				// The start point for the fetch is the PluggTo id on the newest link record by
				// DataBaixa whose status is not finalized. With no such record, null is passed to
				// GetAllOrders.
				var listaPedidoPluggTo = BuscarListaPedidoPluggTo(
					BuscarListaPedidoBaixados()
						.Where(x => !codigosStatusFinalizados.Contains(x.CodigoStatusEmpresarial))
						?.FirstOrDefault()
						?.CodigoPedidoPluggTo
				);

				var contador = 1;

				foreach (var pedidoPluggTo in listaPedidoPluggTo)
				{
					_configuracao.GerarArquivoLog($"({contador}) Baixando pedido...");

					try
					{
						// Updating is tried first. A true result means the order already exists
						// locally, so creating it is skipped.
						if (AtualizarPedidoEmpresarial(pedidoPluggTo))
						{
							// The continue below skips the clear at the end of the loop, so the
							// shared payment list is cleared and the counter moved on here.
							LimparFormaPagamentoIncrementarRegistro(ref contador);

							continue;
						}

						GerarNovoPedidoEmpresarial(pedidoPluggTo);
					}
					catch (ExceptionBaixaPedido ex)
					{
						// Only ExceptionBaixaPedido is caught per order, so the run goes on with
						// the next order; any other exception leaves the loop and reaches the
						// outer catch.
						_configuracao.InserirLogErro($"Integrar I: {ex.Message}", TipoServicoIntegracao.PluggTo);

						_configuracao.GerarArquivoLog($"Erro na baixa, mensagem de erro: {ex.Message}");
					}

					LimparFormaPagamentoIncrementarRegistro(ref contador);
				}
			}
			catch (Exception ex)
			{
				// An unexpected error ends the whole run; the shared payment list is cleared so
				// the next run starts with no leftover rows.
				_configuracao.InserirLogErro($"Integrar II: {ex.Message}", TipoServicoIntegracao.PluggTo);

				_listaMultiplasFormasPagamentos.Clear();
			}
		}

		private static void DefinirPropriedades(DadosConfiguracoesPluggto configuracao)
		{
			_configuracao = configuracao;

			_requisicaoApi = new IntegrationPluggTo(configuracao);

			_integracaoPedidoItemServico = new IntegracaoPedidoItemServico(_configuracao);
		}

		private static List<Order> BuscarListaPedidoPluggTo(string ultimoCodigoBaixado)
		{
			var pedidosBaixados = new List<Order>();

			_configuracao.GerarArquivoLog("Buscando pedidos...");

			// GetAllOrders receives the last downloaded PluggTo id, or null; a failed or empty
			// result is logged and yields an empty list.
			INotificationHandle resultadoLista = _requisicaoApi.GetAllOrders(ultimoCodigoBaixado);

			if (!resultadoLista.ExistingFailure && resultadoLista.ExistingValue)
			{
				// The value is cast to List<Result> and only each result's Order is kept.
				pedidosBaixados.AddRange(((List<Result>)resultadoLista.Value).Select(x => x.Order));
			}
			else
			{
				_configuracao.InserirLogErro($"BuscarListaPedidoPluggTo: {resultadoLista.Notifications} | {resultadoLista.Value}", TipoServicoIntegracao.PluggTo);
			}

			_configuracao.GerarArquivoLog($"Quantidade pedidos encontrados: {pedidosBaixados.Count}");

			return pedidosBaixados;
		}

		/// <summary>
		/// Drops the time of day: a value at 15:40 becomes midnight of the same day. The result has
		/// an unspecified DateTimeKind.
		/// </summary>
		private static DateTime ZerarHoras(DateTime data)
		{
			return new DateTime(data.Year, data.Month, data.Day);
		}

		/// <summary>
		/// Maps a PluggTo order status to the local ecommerce status; a null status, or one not
		/// listed, falls back to Aprovado.
		/// </summary>
		private static EStatusEcommerce ValidarStatusPedido(EStatusOrder? status)
		{
			if (status.HasValue)
			{
				switch (status.Value)
				{
					case EStatusOrder.Received:
					case EStatusOrder.Approved:
					case EStatusOrder.Preauthorized:
						return EStatusEcommerce.Aprovado;
					case EStatusOrder.Disapproved:
					case EStatusOrder.Refunded:
					case EStatusOrder.InProtest:
						return EStatusEcommerce.Cancelado;
					case EStatusOrder.PaymentRefused:
						return EStatusEcommerce.AguardandoPagamento;
					case EStatusOrder.DepositRefunded:
						return EStatusEcommerce.CanceladoReembolso;
					case EStatusOrder.WaitingRefund:
						return EStatusEcommerce.AguardandoReembolso;
					case EStatusOrder.WaitingForPayment:
						return EStatusEcommerce.CompraPendente;
					case EStatusOrder.Canceled:
					case EStatusOrder.InMediation:
					case EStatusOrder.Chargeback:
						return EStatusEcommerce.Arbitragem;
				}
			}

			return EStatusEcommerce.Aprovado;
		}

		/// <summary>
		/// Maps a PluggTo payment type to the local TipoPagamento; a null or unlisted type falls
		/// back to Credito.
		/// </summary>
		private static TipoPagamento ValidarTipoPagamento(EPaymentTypes? pagamento)
		{
			if (pagamento.HasValue)
			{
				switch (pagamento.Value)
				{
					case EPaymentTypes.Credit:
						return TipoPagamento.Credito;
					case EPaymentTypes.Debit:
						return TipoPagamento.Debito;
					case EPaymentTypes.Ticket:
					case EPaymentTypes.ATM:
					case EPaymentTypes.Gateway:
						return TipoPagamento.Outros;
				}
			}

			return TipoPagamento.Credito;
		}

		/// <summary>
		/// Builds the description shared by payment methods and wallets. For example, method
		/// "Cartao", type Credit and installments "3" give "Cartao - Credito X3".
		/// </summary>
		private static string PadronizarNomeFormaPagamentoAndCarteira(string nome, EPaymentTypes? tipo, string intervalo)
		{
			return $"{nome} - {ValidarTipoPagamento(tipo)} X{intervalo}";
		}

		/// <summary>
		/// The order is validated before insert, so a failed validation writes no order row. The
		/// new code is then read back as the highest Codigo, which is the row just inserted only if
		/// no other order was inserted in between.
		/// </summary>
		private static Pedido GerarBuscarUltimoPedido(Order pedido)
		{
			Pedido pedidoGerado = GerarPedidoEmpresarial(pedido);

			VerificarDadosObrigatoriosParaGeracao(pedidoGerado, pedido.Id);

			_configuracao.Contexto.Inserir(pedidoGerado);

			return _configuracao.Contexto.BuscarTodosRegistros<Pedido>().OrderByDescending(x => x.Codigo).First();
		}

		/// <summary>
		/// Each shared row was built with CodigoLancamento 0; it gets the new order's code here
		/// before insert. An empty list inserts nothing.
		/// </summary>
		private static void GerarMultiplasFormasPagamentos(int codigoPedido)
		{
			_listaMultiplasFormasPagamentos.ForEach(x =>
				{
					x.CodigoLancamento = codigoPedido;

					_configuracao.Contexto.Inserir(x);
				}
			);
		}

		/// <summary>
		/// Finds a payment method or wallet by its standard description and creates it when
		/// missing. For wallets the description is cut to 50 characters, as GerarCarteira does, so
		/// the lookup after the insert matches the stored text.
		/// </summary>
		private static int ValidarFormaPagamentoAndCarteiraPorPagamento(
			Payment pedido,
			FormaPagamentoAndCarteiraDelegate delegateQuery,
			bool formaPagamento
		)
		{
			var descricaoFormaPagamento = PadronizarNomeFormaPagamentoAndCarteira(
				pedido.PaymentMethod,
				pedido.PaymentType,
				pedido.PaymentInstallments
			);

			if (!formaPagamento)
			{
				descricaoFormaPagamento = UtilitarioTexto.RetornarTamanhoEspecifico(descricaoFormaPagamento, 0, 50);
			}

			var codigoFormaPagamentoOuCarteira = delegateQuery(
				descricaoFormaPagamento
			);

			if (!codigoFormaPagamentoOuCarteira.HasValue)
			{
				if (formaPagamento)
				{
					_configuracao.Contexto.Inserir(GerarFormaPagamentoSingle(pedido));
				}
				else
				{
					_configuracao.Contexto.Inserir(GerarCarteira(pedido));
				}

				// The second lookup returns the code the database assigned to the row just
				// inserted.
				return delegateQuery(descricaoFormaPagamento).Value;
			}

			return codigoFormaPagamentoOuCarteira.Value;
		}

		/// <summary>
		/// Returns the wallet tied to the chosen payment method when there is one. Otherwise it
		/// finds or creates a wallet from the single payment, returns null when there are several
		/// payments, and returns the first active wallet when there are none.
		/// </summary>
		private static int? ValidarCarteiraSinglePayment(Order pedido, int codigoFormaPagamento)
		{
			int? codigoCarteira = BuscarListaFormaPagamento()
				.Where(x => x.Codigo == codigoFormaPagamento)
				?.FirstOrDefault()
				?.CodigoCarteira;

			if (!codigoCarteira.HasValue)
			{
				if (pedido.Payments.Count > 0)
				{
					if (pedido.Payments.Count > 1)
					{
						return null;
					}

					return ValidarFormaPagamentoAndCarteiraPorPagamento(
						pedido.Payments.First(),
						BuscarCodigoCarteiraDescricao,
						false
					);
				}

				return BuscarListaCarteira().FirstOrDefault().Codigo;
			}

			return codigoCarteira;
		}

		/// <summary>
		/// Returns null for more than one payment, which sends the caller to the per-payment loop.
		/// With no payments it returns the first active payment method; with one it finds or
		/// creates that payment's method.
		/// </summary>
		private static int? ValidarFormaPagamentoSinglePayment(Order pedido)
		{
			if (pedido.Payments.Count > 0)
			{
				if (pedido.Payments.Count > 1)
				{
					return null;
				}

				return ValidarFormaPagamentoAndCarteiraPorPagamento(
					pedido.Payments.First(),
					BuscarCodigoFormaPagamentoDescricao,
					true
				);
			}

			return BuscarListaFormaPagamento().FirstOrDefault().Codigo;
		}

		/// <summary>
		/// Creates one interval per installment, 30 days apart: 3 installments give items 1, 2 and
		/// 3 with 30, 60 and 90 days. Zero or fewer installments create nothing.
		/// </summary>
		private static void GerarInterervalosFormaPagamento(int codigoFormaPagamento, int intervalos)
		{
			for (var i = 1; i <= intervalos; i++)
			{
				_configuracao.Contexto.Inserir(new IntervaloFormaPagamento()
				{
					CodigoFormaPagamento = codigoFormaPagamento,
					Item = i,
					Dias = 30 * i
				});
			}
		}

		/// <summary>
		/// Only a link record inside the configured DataBaixa window and with a loaded order
		/// counts. A link outside that window isn't found, so the order goes down the create path.
		/// </summary>
		private static bool AtualizarPedidoEmpresarial(Order pedido)
		{
			var atualizou = false;

			var pedidoMercosJaExistente = BuscarListaPedidoBaixados()
				.LoadWith(x => x.AssociationPedido)
				.Where(x => x.CodigoPedidoPluggTo == pedido.Id)
				.FirstOrDefault();

			if (pedidoMercosJaExistente is not null
				&& pedidoMercosJaExistente.AssociationPedido is not null
			)
			{
				_configuracao.GerarArquivoLog(
					$"- Atualizando pedido existente código: {pedidoMercosJaExistente.AssociationPedido.Codigo}..."
				);

				// Rebuilding the order runs the same lookups as creation, so it can insert
				// customers or payment methods. Payment rows added to the shared list are not
				// written here; the caller clears them.
				Pedido pedidoGerado = GerarPedidoEmpresarial(pedido);

				// The key, status, creation date, emission date and user are kept from the stored
				// order. The local status is therefore never replaced by the PluggTo status on
				// update.
				pedidoGerado.Codigo = pedidoMercosJaExistente.AssociationPedido.Codigo;

				pedidoGerado.CodigoStatus = pedidoMercosJaExistente.AssociationPedido.CodigoStatus;

				pedidoGerado.DataCadastro = pedidoMercosJaExistente.AssociationPedido.DataCadastro;

				pedidoGerado.DataEmissao = pedidoMercosJaExistente.AssociationPedido.DataEmissao;

				pedidoGerado.CodigoUsuario = pedidoMercosJaExistente.AssociationPedido.CodigoUsuario;

				_configuracao.Contexto.Atualizar(pedidoGerado);

				_configuracao.GerarArquivoLog("- Atualizando itens do pedido...");

				_integracaoPedidoItemServico.GerarItensPedido(pedido, pedidoGerado);

				// While no invoice is linked, the link record gets a new DataBaixa and status.
				// Because the link query orders by DataBaixa, this also moves the record to the
				// top of the list Integrar reads its start point from.
				if (!PedidoPossuiNotaVinculada(pedido))
				{
					pedidoMercosJaExistente.DataBaixa = DateTime.Now;

					pedidoMercosJaExistente.CodigoStatusEmpresarial = pedidoGerado.CodigoStatus;

					_configuracao.Contexto.Atualizar(pedidoMercosJaExistente);
				}

				atualizou = true;
			}

			return atualizou;
		}

		private static void GerarNovoPedidoEmpresarial(Order pedido)
		{
			//Validação caso o ultimo codigo buscado na Plugg.To seja identico ao que ocorreu erro na baixa, 
			//impedir que gere o pedido novamente, visto que o pedido já existe no Empresarial.
			if (BuscarListaPedidoBaixados().LoadWith(x => x.AssociationPedido).Where(x => x.CodigoPedidoPluggTo == pedido.Id)
					?.FirstOrDefault()
					?.AssociationPedido is not null)
			{
				return;
			}

			// The order must be inserted first, because items, shipment, payments, installments,
			// the PluggTo confirmation and the link record all use its generated code. The link
			// record is written last.
			_configuracao.GerarArquivoLog("- Gerando novo pedido...");

			Pedido pedidoGerado = GerarBuscarUltimoPedido(pedido);

			_configuracao.GerarArquivoLog($"- Novo pedido gerado código: {pedidoGerado.Codigo}...");

			_configuracao.GerarArquivoLog($"- Gerando itens do pedido, código: {pedidoGerado.Codigo}...");

			_integracaoPedidoItemServico.GerarItensPedido(pedido, pedidoGerado);

			_configuracao.GerarArquivoLog(
				$"- Gerando informações de rastreio..."
			);

			if (pedido.Shipments != null && pedido.Shipments.Count > 0)
			{
				// Only the first shipment is stored.
				_configuracao.Contexto.Inserir(GerarPedidoEnvio(pedido.Shipments.First(), pedidoGerado.Codigo));
			}

			_configuracao.GerarArquivoLog(
				$"- Gerando formas de pagamento..."
			);

			GerarMultiplasFormasPagamentos(pedidoGerado.Codigo);

			_configuracao.GerarArquivoLog(
				$"- Gerando intervalos de formas de pagamento..."
			);

			GerarPagamentoAndParcela(pedidoGerado.Codigo);

			_configuracao.GerarArquivoLog(
				$"- Enviando confirmação de recebimento de pedido para PluggTo..."
			);

			// PluggTo is told the local order code as the receipt confirmation.
			_requisicaoApi.UpdateOrderReceiptConfirmation(pedido.Id, $"{pedidoGerado.Codigo}");

			_configuracao.Contexto.Inserir(GerarLogIntegracaoPluggTo(pedidoGerado));
		}

		/// <summary>
		/// Orders in these statuses are not used as the start point for the next fetch.
		/// </summary>
		private static List<EStatusEcommerce> StatusFinalizados()
		{
			return new List<EStatusEcommerce>()
			{
				EStatusEcommerce.Arbitragem,
				EStatusEcommerce.AguardandoReembolso,
				EStatusEcommerce.Finalizado,
			};
		}

		private static void LimparFormaPagamentoIncrementarRegistro(ref int count)
		{
			count += 1;

			_listaMultiplasFormasPagamentos.Clear();
		}

		/// <summary>
		/// True only when a link record and its order exist and a NotaFiscal or OutrasNotasEmitidas
		/// row references that order.
		/// </summary>
		private static bool PedidoPossuiNotaVinculada(Order pedido)
		{
			PedidoBaixadoMercos pedidoBaixadoEncontrado = BuscarListaPedidoBaixados()
				.LoadWith(x => x.AssociationPedido)
				.Where(x => x.CodigoPedidoPluggTo == pedido.Id)
				.FirstOrDefault();

			return pedidoBaixadoEncontrado is not null
				&& pedidoBaixadoEncontrado.AssociationPedido is not null
				&& ValidarExistenciaNotaVinculada(pedidoBaixadoEncontrado.AssociationPedido.Codigo);
		}

		private static bool ValidarExistenciaNotaVinculada(int codigoPedido)
		{
			return BuscarListaNota<NotaFiscal>(x => x.CodigoPedido == codigoPedido).Any() ||
				BuscarListaNota<OutrasNotasEmitidas>(x => x.CodigoPedido == codigoPedido).Any();
		}

		/// <summary>
		/// Throws a plain Exception, not ExceptionBaixaPedido, when no StatusGlobal is configured
		/// for the mapped status. Integrar's per-order catch doesn't handle it, so the run stops.
		/// </summary>
		private static int BuscarValidarStatus(Order pedido)
		{
			EStatusEcommerce statusEcommerce = ValidarStatusPedido(pedido.Status);

			var statusEncontrado = _configuracao.Contexto.BuscarTodosRegistros<StatusGlobal>(x =>
					(int)x.CodigoStatusEcommerce == (int)statusEcommerce)
				?.FirstOrDefault()
				?.Codigo;

			if (statusEncontrado.HasValue)
			{
				return statusEncontrado.Value;
			}
			else
			{
				throw new Exception($"Não foi encontrado um status de ecommerce configurado no empresarial para {(int)statusEcommerce} - {statusEcommerce}");
			}
		}

		/// <summary>
		/// CPF takes precedence over CNPJ. The formatted number is the lookup key; a missing
		/// customer is inserted and looked up again, and 0 is returned if it still isn't found.
		/// </summary>
		private static int BuscarValidarCliente(Order pedido)
		{
			var cpfCnpjCliente = BuscarValidarCpfCnpj(pedido);

			if (string.IsNullOrEmpty(cpfCnpjCliente))
			{
				throw new ExceptionBaixaPedido("Obrigatório informar CPF ou CNPJ no cliente do pedido.");
			}

			var entidadeEncontrada = _configuracao.Contexto.BuscarTodosRegistros<Entidade>(x =>
					x.NumeroCPFCNPJ == cpfCnpjCliente)
				?.FirstOrDefault()
				?.Codigo ?? 0;

			if (entidadeEncontrada == 0)
			{
				_configuracao.Contexto.Inserir(GerarEntidade(pedido));

				entidadeEncontrada = _configuracao.Contexto.BuscarTodosRegistros<Entidade>(x =>
						x.NumeroCPFCNPJ == cpfCnpjCliente)
					?.FirstOrDefault()
					?.Codigo ?? 0;
			}

			return entidadeEncontrada;
		}

		/// <summary>
		/// Accents are removed before an exact name match. An empty city, or one not found, falls
		/// back to the city of the configured branch's entity.
		/// </summary>
		private static int BuscarValidarCidade(Order pedido)
		{
			var cidade = UtilitarioTexto.RemoverAcentos(pedido.PayerCity);

			if (!string.IsNullOrEmpty(cidade))
			{
				return BuscarListaCidade(cidade)
					?.FirstOrDefault()
					?.Codigo ?? BuscarListaEntidadeFilial().FirstOrDefault().Entidades.CodigoCidade;
			}

			return BuscarListaEntidadeFilial().FirstOrDefault().Entidades.CodigoCidade;
		}

		/// <summary>
		/// First name plus last name is tried first. A null last name still adds the separating
		/// space, so the result ends with a trailing space; after that come company name, then
		/// razão social, then empty.
		/// </summary>
		private static string BuscarValidarNome(Order pedido)
		{
			if (!string.IsNullOrEmpty(pedido.PayerName))
			{
				return pedido.PayerName + " " + pedido.PayerLastname;
			}
			else if (!string.IsNullOrEmpty(pedido.PayerCompanyName))
			{
				return pedido.PayerCompanyName ?? "";
			}
			else if (!string.IsNullOrEmpty(pedido.PayerRazaoSocial))
			{
				return pedido.PayerRazaoSocial ?? "";
			}

			return string.Empty;
		}

		/// <summary>
		/// A non-null CPF wins even when it is empty, and then the CNPJ is not read.
		/// </summary>
		private static string BuscarValidarCpfCnpj(Order pedido)
		{
			var cpfCnpjCliente = string.Empty;

			if (pedido.PayerCpf != null)
			{
				cpfCnpjCliente = UtilitarioTexto.FormatarCpf(UtilitarioTexto.RetornarApenasTexto(pedido.PayerCpf));
			}
			else if (pedido.PayerCnpj != null)
			{
				cpfCnpjCliente = UtilitarioTexto.FormatarCnpj(UtilitarioTexto.RetornarApenasTexto(pedido.PayerCnpj));
			}

			return cpfCnpjCliente;
		}

		/// <summary>
		/// The delivery date is never earlier than now. An estimate for today becomes midnight,
		/// which is already past, so now is returned instead.
		/// </summary>
		private static DateTime BuscarValidarDataEntrega(Shipment shipment)
		{
			if (shipment == null || !shipment.EstimateDeliveryDate.HasValue)
			{
				return DateTime.Now;
			}

			var dataZerada = ZerarHoras(shipment.EstimateDeliveryDate.Value);

			return dataZerada < DateTime.Now ? DateTime.Now : dataZerada;
		}

		/// <summary>
		/// formaPagamento chooses between resolving the payment method (true) and the wallet
		/// (false). codigoFormaPagamentoPedido is only read on the wallet path.
		/// </summary>
		private static int BuscarValidarFormaPagamentoAndCarteira(Order pedido, int codigoFormaPagamentoPedido, bool formaPagamento)
		{
			if (formaPagamento)
			{
				var formaPagamentoEncontrada = ValidarFormaPagamentoSinglePayment(pedido);

				if (formaPagamentoEncontrada.HasValue)
				{
					if (pedido.Payments.Count > 0)
					{
						// Installments are converted from text, so "3" makes sure three intervals
						// exist for a method that has none.
						ValidarIntervalosFormaPagamento(formaPagamentoEncontrada.Value, Convert.ToInt32(pedido.Payments.First().PaymentInstallments));
					}

					return formaPagamentoEncontrada.Value;
				}
			}
			else
			{
				var carteiraEncontrada = ValidarCarteiraSinglePayment(pedido, codigoFormaPagamentoPedido);

				if (carteiraEncontrada.HasValue)
				{
					return carteiraEncontrada.Value;
				}

				// This is reached when there are several payments. The order's wallet is then
				// taken from the first payment's description.
				return ValidarFormaPagamentoAndCarteiraPorPagamento(
					pedido.Payments.First(),
					BuscarCodigoCarteiraDescricao,
					false
				);
			}

			// This loop runs when the single-payment lookup fails for a method, which happens
			// when there is more than one payment.
			foreach (var pagamento in pedido.Payments)
			{
				// Each payment gets its own method, intervals and wallet, found or created. The
				// resulting row is kept in the shared list until the order exists and
				// GerarMultiplasFormasPagamentos can write it.
				var formaPagamento1 = ValidarFormaPagamentoAndCarteiraPorPagamento(
					pagamento,
					BuscarCodigoFormaPagamentoDescricao,
					true
				);

				ValidarIntervalosFormaPagamento(
					formaPagamento1,
					Convert.ToInt32(pagamento.PaymentInstallments)
				);

				var carteira = ValidarFormaPagamentoAndCarteiraPorPagamento(
					pagamento,
					BuscarCodigoCarteiraDescricao,
					false
				);

				_listaMultiplasFormasPagamentos.Add(
					GerarFormaPagamentoMultiple(pagamento, formaPagamento1, carteira)
				);
			}

			// With several payments, the order itself gets the first active payment method of type
			// Debito.
			return BuscarListaFormaPagamento().Where(x => x.TipoPagamento == TipoPagamento.Debito).FirstOrDefault().Codigo;
		}

		/// <summary>
		/// Runs after the order's PedidoFormaPagamento rows are inserted. It uses the
		/// MultiplasFormas type and calls recalculate, generate payment and generate installments,
		/// in that order.
		/// </summary>
		private static void GerarPagamentoAndParcela(int codigoPedido)
		{
			var pagamentoFormaPagementoServico = new PagamentoLancamentoServico(
				OrigemPagamento.Pedido,
				Entities.Faturamento.Enumeradores.TipoPagamento.MultiplasFormas,
				codigoPedido
			);

			pagamentoFormaPagementoServico.RecalcularPagamentos();

			pagamentoFormaPagementoServico.GerarPagamentoAutomaticamente(false);

			pagamentoFormaPagementoServico.GerarParcelasAutomaticamente();
		}

		/// <summary>
		/// Intervals are created only when the method has none. Existing intervals are left alone
		/// even if the installment count differs.
		/// </summary>
		private static void ValidarIntervalosFormaPagamento(int codigoFormaPagamento, int intervalos)
		{
			if (_configuracao.Contexto.BuscarTodosRegistros<IntervaloFormaPagamento>(x =>
					x.CodigoFormaPagamento == codigoFormaPagamento)?.FirstOrDefault()
				is null
			)
			{
				GerarInterervalosFormaPagamento(codigoFormaPagamento, intervalos);
			}
		}

		/// <summary>
		/// A field fails when its text form is empty, which for a nullable value means it has no
		/// value. All failures are gathered before anything is reported.
		/// </summary>
		private static void VerificarDadosObrigatoriosParaGeracao(Pedido pedidoGerado, string codigoPedidoPluggTo)
		{
			_configuracao.GerarArquivoLog("- Iniciando validação de campos obrigatórios...");

			ErrorIntegration listErrorIntegration = new ErrorIntegration();

			if (string.IsNullOrEmpty(pedidoGerado.CodigoVendedor.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Código do vendedor é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.CodigoEntidade.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Código da entidade é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.CodigoFormaPagamento.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Código da forma de pagamento é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.CodigoStatus.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Código do status é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.DataEmissao.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Data de emissão é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.Valor.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Valor total é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (string.IsNullOrEmpty(pedidoGerado.CodigoCarteira.ToString()))
			{
				listErrorIntegration.CreateNewLogHistory(
					"Código da carteira é obrigatório. " + $"Pedido PluggTo: {codigoPedidoPluggTo}"
				);
			}

			if (listErrorIntegration.LogHistory.Count > 0)
			{
				_configuracao.GerarArquivoLog("- Identificado alguma falta de campo obrigatório...");

				List<NotificationMessage> listaMessage = new List<NotificationMessage>();

				listErrorIntegration.LogHistory.ForEach(x =>
					{
						listaMessage.Add(new NotificationMessage("Campo Vazio", x.Message));
					}
				);

				_configuracao.InserirLogErro($"VerificarDadosObrigatoriosParaGeracao: {listaMessage}", TipoServicoIntegracao.PluggTo);

				// The missing fields are sent back to PluggTo for that order before the exception
				// skips it. Rows inserted while building the order, such as a new customer, stay
				// in place.
				_requisicaoApi.UpdateOrderInvoice(listErrorIntegration, codigoPedidoPluggTo);

				throw new ExceptionBaixaPedido(
					$"Pedido PLuggTo código {codigoPedidoPluggTo}, " +
					"não possui todas as informações obrigatórios para a baixa deste pedido."
				);
			}

			_configuracao.GerarArquivoLog("- Fim da validação de campos obrigatórios");
		}

		#region Find

		/// <summary>
		/// Link records for this company, branch and DataBaixa window on the PluggTo platform,
		/// newest first. The query is deferred, so callers add filters and LoadWith to it.
		/// </summary>
		private static IQueryable<PedidoBaixadoMercos> BuscarListaPedidoBaixados()
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros<PedidoBaixadoMercos>(x =>
					x.CodigoEmpresa == _configuracao.CodigoEmpresa
					&& x.CodigoFilial == _configuracao.CodigoFilial
					&& x.DataBaixa >= _configuracao.DataInicialSistema
					&& x.DataBaixa <= _configuracao.DataFinalSistema
					&& x.NumeroPlataformaIntegracao == ETipoPlataformaIntegracao.PluggTo
				)
				.OrderByDescending(x => x.DataBaixa);
		}

		/// <summary>
		/// Loads the configured branch with its Entidades, which the city fallback reads.
		/// </summary>
		private static IQueryable<Filial> BuscarListaEntidadeFilial()
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros<Filial>(x =>
					x.CodigoEmpresa == _configuracao.CodigoEmpresa
					&& x.Codigo == _configuracao.CodigoFilial)
				.LoadWith(x => x.Entidades);
		}

		private static IQueryable<Cidade> BuscarListaCidade(string cidade)
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros<Cidade>(x => x.Nome == cidade);
		}

		/// <summary>
		/// Matches the exact description among active payment methods; it fits
		/// FormaPagamentoAndCarteiraDelegate.
		/// </summary>
		private static int? BuscarCodigoFormaPagamentoDescricao(string descricao)
		{
			return BuscarListaFormaPagamento()
				.Where(x => x.Descricao == descricao)
				?.FirstOrDefault()
				?.Codigo;
		}

		private static IQueryable<FormaPagamento> BuscarListaFormaPagamento()
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros<FormaPagamento>(x =>
					x.Ativo);
		}

		/// <summary>
		/// Matches the exact description among active wallets; it fits
		/// FormaPagamentoAndCarteiraDelegate.
		/// </summary>
		private static int? BuscarCodigoCarteiraDescricao(string descricao)
		{
			return BuscarListaCarteira()
				.Where(x => x.Descricao == descricao)
				?.FirstOrDefault()
				?.Codigo;
		}

		private static IQueryable<Carteira> BuscarListaCarteira()
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros<Carteira>(x =>
					x.Ativo);
		}

		private static IQueryable<T> BuscarListaNota<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class
		{
			return _configuracao
				.Contexto
				.BuscarTodosRegistros(predicate);
		}

		#endregion Find;

		#region Gerar 

		/// <summary>
		/// The initializer's order matters. The customer lookup can insert an entity, and the
		/// payment method lookup can fill the shared payment list. The status lookup can throw.
		/// </summary>
		private static Pedido GerarPedidoEmpresarial(Order pedido)
		{
			Pedido pedidoGerado = new Pedido()
			{
				CodigoVendedor = _configuracao.CodigoVendedorPadrao,
				CodigoEntidade = BuscarValidarCliente(pedido),
				CodigoFormaPagamento = BuscarValidarFormaPagamentoAndCarteira(pedido, 0, true),
				CodigoUsuario = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
				TabelaPreco = null,
				CodigoTipoPedido = null,
				CodigoStatus = BuscarValidarStatus(pedido),
				CodigoEmpresa = _configuracao.CodigoEmpresa,
				CodigoFilial = _configuracao.CodigoFilial,
				ValorDesconto = Convert.ToDecimal(pedido.Discount.GetValueOrDefault()),
				Quantidade = 0,
				CodigoOrigem = 2,
				DataEmissao = ZerarHoras(pedido.Created),
				DataAtualizacao = DateTime.Now,
				DataCadastro = DateTime.Now,
				DataEntrega = BuscarValidarDataEntrega(pedido.Shipments?.FirstOrDefault()),
				DescricaoObservacaoInterna = "Pedido PluggTo: " + pedido.Id,
				ValorFrete = Convert.ToDecimal(pedido.Shipping.GetValueOrDefault()),
				Valor = Convert.ToDecimal(pedido.Total)
			};

			// The wallet is resolved after the initializer because it depends on the chosen
			// payment method's code.
			pedidoGerado.CodigoCarteira = BuscarValidarFormaPagamentoAndCarteira(
				pedido,
				pedidoGerado.CodigoFormaPagamento,
				false
			);

			return pedidoGerado;
		}

		/// <summary>
		/// Neighborhood is cut to 40 characters and complement to 50. The DDD comes from
		/// PayerPhoneArea, but the number comes from PayerPhone with its first two characters
		/// removed.
		/// </summary>
		private static Entidade GerarEntidade(Order pedido)
		{
			return new Entidade()
			{
				CodigoCidade = BuscarValidarCidade(pedido),
				Bairro = UtilitarioTexto.RetornarTamanhoEspecifico(pedido.PayerNeighborhood, 0, 40),
				Nome = BuscarValidarNome(pedido),
				Cliente = true,
				Ativo = true,
				NomeFantasia = BuscarValidarNome(pedido),
				Endereco = pedido.ReceiverAddress ?? "Não Informado.",
				CodigoFilial = _configuracao.CodigoFilial,
				CodigoUsuario = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
				DataAtualizacao = DateTime.Now,
				DataCadastro = DateTime.Now,
				CEP = pedido.PayerZipcode,
				NumeroCPFCNPJ = BuscarValidarCpfCnpj(pedido),
				NumeroCPFCNPJSemFormatacao = UtilitarioTexto.RetornarApenasTexto(BuscarValidarCpfCnpj(pedido)),
				Email = pedido.PayerEmail,
				NumeroEndereco = UtilitarioTexto.SomenteNumeros(pedido.PayerAddressNumber),
				DescricaoComplemento = UtilitarioTexto.RetornarTamanhoEspecifico(pedido.PayerAddressComplement, 0, 50),
				NumeroDdd = pedido.PayerPhoneArea.ObterDddTelefone(),
				Telefone = pedido.PayerPhone.ObterTelefoneSemDdd(),
				InscricaoEstadual = "ISENTO",
			};
		}

		/// <summary>
		/// Returns the first two characters; a null, empty or one-character value gives an empty
		/// string.
		/// </summary>
		private static string ObterDddTelefone(this string telefoneComDdd)
		{
			if (string.IsNullOrEmpty(telefoneComDdd))
			{
				return string.Empty;
			}

			if (telefoneComDdd.Length < 2)
			{
				return string.Empty;
			}

			return telefoneComDdd.Substring(0, 2);
		}

		/// <summary>
		/// Returns everything after the first two characters; a value of two characters or fewer
		/// gives an empty string.
		/// </summary>
		private static string ObterTelefoneSemDdd(this string telefoneComDdd)
		{
			if (string.IsNullOrEmpty(telefoneComDdd))
			{
				return string.Empty;
			}

			if (telefoneComDdd.Length <= 2)
			{
				return string.Empty;
			}

			return telefoneComDdd.Substring(2);
		}

		/// <summary>
		/// The description is not truncated, which matches the payment method lookup. The method is
		/// marked for both sales and purchases.
		/// </summary>
		private static FormaPagamento GerarFormaPagamentoSingle(Payment pagamento)
		{
			return new FormaPagamento()
			{
				Descricao = PadronizarNomeFormaPagamentoAndCarteira(
					pagamento.PaymentMethod,
					pagamento.PaymentType,
					pagamento.PaymentInstallments
				),
				TipoPagamento = ValidarTipoPagamento(pagamento.PaymentType),
				Ativo = true,
				SomenteVenda = true,
				SomenteCompra = true,
				DataCadastro = DateTime.Now,
				DataAtualizacao = DateTime.Now,
				CodigoUsuario = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
			};
		}

		/// <summary>
		/// CodigoLancamento starts at 0 and is set by GerarMultiplasFormasPagamentos. The type is
		/// converted between the two TipoPagamento enums by numeric value.
		/// </summary>
		private static PedidoFormaPagamento GerarFormaPagamentoMultiple(Payment pagamento, int codigoFormaPagamento, int codigoCarteira)
		{
			return new PedidoFormaPagamento()
			{
				CodigoLancamento = 0,
				CodigoCarteira = codigoCarteira,
				CodigoFormaPagamento = codigoFormaPagamento,
				Valor = Convert.ToDecimal(pagamento.PaymentTotal),
				DataCadastro = DateTime.Now,
				DataAtualizacao = DateTime.Now,
				CodigoUsuario = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
				TipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)ValidarTipoPagamento(pagamento.PaymentType),
			};
		}

		/// <summary>
		/// The abbreviation keeps the first five characters: "Cartao - Credito X3" gives "Carta".
		/// </summary>
		private static Carteira GerarCarteira(Payment pagamento)
		{
			return new Carteira()
			{
				Descricao = UtilitarioTexto.RetornarTamanhoEspecifico(PadronizarNomeFormaPagamentoAndCarteira(
					pagamento.PaymentMethod,
					pagamento.PaymentType,
					pagamento.PaymentInstallments
				), 0, 50),
				DescricaoAbreviacao = UtilitarioTexto.RetornarTamanhoEspecifico(PadronizarNomeFormaPagamentoAndCarteira(
					pagamento.PaymentMethod,
					pagamento.PaymentType,
					pagamento.PaymentInstallments
				), 0, 5),
				Ativo = true,
				DataCadastro = DateTime.Now,
				DataAtualizacao = DateTime.Now,
				CodigoUsuarioCadastrou = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizo = _configuracao.CodigoUsuario,
			};
		}

		/// <summary>
		/// "Pedido PluggTo: " is 16 characters long, so Substring(16) of the internal note written
		/// in GerarPedidoEmpresarial gives back the PluggTo order id.
		/// </summary>
		private static PedidoBaixadoMercos GerarLogIntegracaoPluggTo(Pedido pedido)
		{
			return new PedidoBaixadoMercos()
			{
				CodigoEmpresa = _configuracao.CodigoEmpresa,
				CodigoFilial = _configuracao.CodigoFilial,
				CodigoPedidoEmpresarial = pedido.Codigo,
				CodigoPedidoPluggTo = pedido.DescricaoObservacaoInterna.Substring(16),
				CodigoStatusEmpresarial = pedido.CodigoStatus,
				DataBaixa = DateTime.Now,
				NumeroPlataformaIntegracao = ETipoPlataformaIntegracao.PluggTo
			};
		}

		/// <summary>
		/// PrazoDias counts the whole days left until the estimate, rounded toward zero. Two and a
		/// half days give 2, a past estimate gives a negative count, and no estimate gives 0.
		/// </summary>
		private static PedidoEcommerceEnvio GerarPedidoEnvio(Shipment shipment, int codigoPedido)
		{
			return new PedidoEcommerceEnvio()
			{
				CodigoPedido = codigoPedido,
				FormaEnvio = shipment.ShippingCompany,
				PrazoDias = (shipment.EstimateDeliveryDate - DateTime.Now)?.Days ?? 0,
				ObjetoRastreamento = shipment.ShippingMethod,
				ValorEnvio = 0,
				DataCadastro = DateTime.Now,
				DataAtualizacao = DateTime.Now,
				CodigoUsuario = _configuracao.CodigoUsuario,
				CodigoUsuarioAtualizou = _configuracao.CodigoUsuario,
				CodigoRastreioIdPluggTo = shipment.Id
			};
		}

		#endregion Gerar;

		#region Variaveis

		/// <summary>
		/// Payment rows of the order being processed, filled while the order is built and cleared
		/// after each order and on a run-ending error.
		/// </summary>
		private static readonly List<PedidoFormaPagamento> _listaMultiplasFormasPagamentos = new();

		#endregion Variaveis;

		#region Delegates

		/// <summary>
		/// Lets one find-or-create routine run its lookup against either payment methods or
		/// wallets.
		/// </summary>
		private delegate int? FormaPagamentoAndCarteiraDelegate(string descricao);

		#endregion Delegates
	}
}
