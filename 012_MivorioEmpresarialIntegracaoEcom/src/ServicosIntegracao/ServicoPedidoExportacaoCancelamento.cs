/*
 * Sends order cancellations to the e-commerce platform. ExecutarIntegracao picks where the order
 * codes come from: newly cancelled orders, orders retried from earlier AtualizarCancelamento logs,
 * or both. AtualizarPedidosCancelamento sends each code through AtualizarSituacaoCancelamento,
 * then marks the whole batch locally as Cancelado. A failed order never stops the batch; it
 * becomes an entry in _logsErro, and the run reports success only when no entry was added.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using System.Linq;
using System.Collections.Generic;
using System;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoPedidoExportacaoCancelamento : ServicoPedidoExportacao
    {
        public ServicoPedidoExportacaoCancelamento(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {            
        }

        public ServicoPedidoExportacaoCancelamento(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) 
                                                        : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {            
        }

        private void AtualizarPedidosCancelamento(List<long> codigosPedidos)
        {
            // An empty list returns before any remote or local call.
            if (!codigosPedidos.Any())
                return;

            codigosPedidos.ForEach(x => AtualizarSituacaoCancelamento(x));
            // Runs after all remote calls and covers the full list, whether or not a given order
            // was cancelled remotely.
            AtualizarSituacaoPedidosEcommerce(codigosPedidos, SituacaoEcommerce.Cancelado);
        }

        private void AtualizarSituacaoCancelamento(long codigoPedido)
        {
            try
            {
                var retorno = ApiEcommerce.OperacoesPedido.AlterarSituacao(codigoPedido, "pedido_cancelado");

                // The platform can answer without throwing and still report the order as not
                // cancelled. That case is logged under AtualizarCancelamento, like an API
                // exception, so the next log retry picks it up.
                if (!retorno.Cancelado)
                {
                    _logsErro.Add(GerarLog(codigoPedido.ToString(),
                        new ExcecaoEcommerce(Erro.AtualizarCancelamento,
                        "Pedido não cancelado!")));
                }
            }
            catch (ApiLojaIntegradaExcecao erro)
            {
                _logsErro.Add(GerarLog(codigoPedido.ToString(),
                                       new ExcecaoEcommerce(Erro.AtualizarCancelamento,
                                       erro.Message)));
            }
            catch (Exception erro)
            {
                // Any other exception is logged as SistemaMivorio, which the ApenasRegistrosLog
                // retry in this class does not read.
                _logsErro.Add(GerarLog(codigoPedido.ToString(),
                                       new ExcecaoEcommerce(Erro.SistemaMivorio,
                                       erro.Message)));
            }
        }

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    AtualizarPedidosCancelamento(BuscarCodigosPedidosCancelados());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    AtualizarPedidosCancelamento(BuscarCodigoPedidosLogsPorErro(Erro.AtualizarCancelamento));
                    break;
                case OpcaoIntegracao.Completa:
                    // The pending list is queried before the log rows are read and deleted. Concat
                    // keeps duplicates, so an order returned by both queries is processed twice.
                    AtualizarPedidosCancelamento(BuscarCodigosPedidosCancelados()
                                                     .Concat(BuscarCodigoPedidosLogsPorErro(Erro.AtualizarCancelamento)).ToList());
                    break;
            }

            // Reached for every option, including a value the switch does not match, which does no
            // work.
            FinalizarOperacao();

            return !_logsErro.Any();
        }
    }
}
