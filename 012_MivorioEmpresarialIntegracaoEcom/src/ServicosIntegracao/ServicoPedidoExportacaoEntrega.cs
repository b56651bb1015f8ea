/*
 * Tells the e-commerce platform that local orders were delivered. ExecutarIntegracao takes codes
 * from newly delivered orders, from earlier AtualizarEntrega logs, or from both.
 * AtualizarEntregaPedidos sends each code through AtualizarSituacaoEntrega, then updates the local
 * status of the batch. Errors are collected in _logsErro without stopping the loop, and the run
 * returns true only when none were collected.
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
    public class ServicoPedidoExportacaoEntrega : ServicoPedidoExportacao
    {
        public ServicoPedidoExportacaoEntrega(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {            
        }

        public ServicoPedidoExportacaoEntrega(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) 
                                                        : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {            
        }

        private void AtualizarEntregaPedidos(List<long> codigosPedidos)
        {
            // With no codes, neither the platform nor the local status is touched.
            if (!codigosPedidos.Any())
                return;

            codigosPedidos.ForEach(x => AtualizarSituacaoEntrega(x));
            // Every code in the list gets its local status set to SituacaoEcommerce.Entregue,
            // even orders whose delivery update failed.
            AtualizarSituacaoPedidosEcommerce(codigosPedidos, SituacaoEcommerce.Entregue);
        }

        private void AtualizarSituacaoEntrega(long codigoPedido)
        {
            try
            {
                // The return value is ignored, so only an exception counts as a failure here.
                ApiEcommerce.OperacoesPedido.AlterarSituacao(codigoPedido, "pedido_entregue");
            }
            catch (ApiLojaIntegradaExcecao erro)
            {
                // Logged under AtualizarEntrega, which is the error the ApenasRegistrosLog option
                // reads back for a retry.
                _logsErro.Add(GerarLog(codigoPedido.ToString(),
                                       new ExcecaoEcommerce(Erro.AtualizarEntrega,
                                       erro.Message)));
            }
            catch (Exception erro)
            {
                // Logged as SistemaMivorio, so this order is not retried by the log options of
                // this class.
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
                    AtualizarEntregaPedidos(BuscarCodigosPedidosEntregues());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    AtualizarEntregaPedidos(BuscarCodigoPedidosLogsPorErro(Erro.AtualizarEntrega));
                    break;
                case OpcaoIntegracao.Completa:
                    // New deliveries are fetched first, then the AtualizarEntrega logs are read
                    // and deleted. Concat keeps duplicates, so an order in both lists is sent
                    // twice.
                    AtualizarEntregaPedidos(BuscarCodigosPedidosEntregues()
                                                     .Concat(BuscarCodigoPedidosLogsPorErro(Erro.AtualizarEntrega)).ToList());
                    break;
            }

            // Runs for every option, including a value the switch does not match.
            FinalizarOperacao();

            return !_logsErro.Any();
        }
    }
}
