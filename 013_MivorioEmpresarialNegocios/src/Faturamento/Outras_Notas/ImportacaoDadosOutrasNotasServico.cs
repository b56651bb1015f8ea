/*
 * Imports a sales order (pedido) into an "other notes" invoice entry (lancamento) and moves the
 * order to a new status. ImportacaoPedidos loads the order, the entry and the company's last
 * billing flowchart step, then calls ValidarStatusImportacaoPedidos to set the order status. Only
 * if that produces no message does it merge the order's discount and observation into the entry
 * and save it. The returned string is empty on success and holds user-facing messages otherwise.
 */
using System.Linq;
using System.Text;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Outras_Notas
{
	public class ImportacaoDadosOutrasNotasServico
	{
		private readonly BuscaEmpresaServico _buscaEmpresaServico;

		private readonly PedidoRepositorio _pedidoRepositorio;

		private readonly int _codigoEmpresa;

		private readonly int _codigoUsuario;

		private readonly BuscarOutrasNotasServico _buscarOutrasNotasServico;

		public ImportacaoDadosOutrasNotasServico(BancoContexto contexto, int codigoEmpresa, int codigoUsuario)
		{
			_buscaEmpresaServico = new BuscaEmpresaServico(contexto);
			_buscarOutrasNotasServico = new BuscarOutrasNotasServico(contexto);
			_pedidoRepositorio = new PedidoRepositorio(contexto);			
			_codigoEmpresa = codigoEmpresa;
			_codigoUsuario = codigoUsuario;
		}

		/// <summary>
		/// Returns whatever is in textoRetorno, which is non-empty only when no global status is
		/// configured. A partial import with a flowchart step uses that step's status; otherwise
		/// the order gets the flowchart status or the global status, depending on
		/// atualizarStatusPedido.
		/// </summary>
		private string ValidarStatusImportacaoPedidos(EmpresaFluxogramaFaturamento empresaFluxoGrama, Pedido pedido, StringBuilder textoRetorno, bool importacaoParcial, bool atualizarStatusPedido)
		{
			// Without this guard the else branch would dereference a null empresaFluxoGrama when
			// atualizarStatusPedido is true.
			if (atualizarStatusPedido && empresaFluxoGrama == null) 
				return textoRetorno.ToString();

			if(importacaoParcial && empresaFluxoGrama != null)
			{
				if (pedido != null)
				{
					pedido.CodigoStatus = empresaFluxoGrama.CodigoStatus;
					_pedidoRepositorio.AtualizarPedido(pedido);
				}
								
			}
			else
			{
				var statusGlobal = _buscaEmpresaServico.ObterStatusGlobal();

				if (statusGlobal == null)
				{
					textoRetorno.AppendLine("Nenhum Status de Finalização Configurado!");
					textoRetorno.AppendLine("Verifique o Cadastro de Status Global.");

					return textoRetorno.ToString();
				}

				if (pedido != null)
				{
					pedido.CodigoStatus = 
						atualizarStatusPedido 
							? empresaFluxoGrama.CodigoStatus 
							: statusGlobal.Codigo;

					_pedidoRepositorio.AtualizarPedido(pedido);
				}
			}

			return textoRetorno.ToString();
		}

		public string ImportacaoPedidos(
			int codigoImportacao, 
			int codigoLancamento, 
			bool importacaoParcial, 
            bool atualizarStatusPedido, 
			bool recalcularDesconto = true)
		{
			var textoRetorno = new StringBuilder();
			var pedido = _pedidoRepositorio.ObterPedido(codigoImportacao);
			var lancamento = _buscarOutrasNotasServico.BuscarOutrasNotas(codigoLancamento);
			var empresaFluxoGrama = _buscaEmpresaServico.ObterEmpresaFluxogramaFaturamentos(_codigoEmpresa).LastOrDefault();
			// An empty string is returned here, so callers cannot tell a missing record from
			// success.
			if (pedido == null || lancamento == null || empresaFluxoGrama == null)
				return textoRetorno.ToString();
			// Decides whether the order code is written into the entry's observation.
			var configura = RepositorioBaseEmpresarial.ObterInstancia
					  .BuscarPorQuery<bool>($"SELECT X_EXPORTAR_CODIGO_PEDIDO_OBS_NF FROM SEL_CONFIGURACOES_PEDIDOS WHERE CD_FILIAL = {pedido.CodigoFilial} AND CD_EMPRESA = {pedido.CodigoEmpresa}");
			var validarTexto = ValidarStatusImportacaoPedidos(empresaFluxoGrama, pedido, textoRetorno, importacaoParcial, atualizarStatusPedido);

			// textoRetorno starts empty, so any text here means the status could not be resolved
			// and the entry is left unsaved.
			if (!string.IsNullOrEmpty(validarTexto))
				return validarTexto;

			if (recalcularDesconto && pedido.ValorDesconto > 0)
				lancamento.ValorDesconto += pedido.ValorDesconto;

			// The check splits on spaces, e.g. "NF 12" with order 34 and configura true becomes
			// "NF 12 34"; with configura false only a trailing space is added.
			if (!lancamento.Observacao.Split(' ').Contains(pedido.Codigo.ToString()))
				lancamento.Observacao += " " + (configura ? pedido.Codigo.ToString() : string.Empty);

			if (!string.IsNullOrWhiteSpace(pedido.Observacao))
				lancamento.Observacao += " | " + pedido.Observacao;

			_buscarOutrasNotasServico.AtualizarOutrasNotas(lancamento);

			return textoRetorno.ToString();
		}

        /// <summary>
        /// Returns true if any of the user's temporary entries matches an order item or order
        /// service; the loop does not stop at the first match.
        /// </summary>
        public bool ValidarImportacaoParcial()
		{
			bool retorno = false;
			var lancamentos = _pedidoRepositorio.BuscarLancamentosTemporarios(_codigoUsuario);

			foreach (var lancamento in lancamentos)
			{
				var itemPedido = _pedidoRepositorio.BuscarPedidoItemFaturamento(lancamento.CodigoLancamento);
				if (itemPedido != null)
					retorno = true;

				var servicoPedido = _pedidoRepositorio.BuscarPedidoServicoFaturamento(lancamento.CodigoLancamento);
				if (servicoPedido != null)
					retorno = true;
			}

			return retorno;
		}
	}
}
