/*
 * Exports invoices for local orders to the e-commerce platform and moves those orders to the
 * separation status. ExecutarIntegracao takes NotaFiscal objects from new invoices, from earlier
 * InserirNotaFiscal logs, or from both. FaturarPedidos sends each invoice through FaturarPedido,
 * then updates the local status of every order in the batch. Failures go to _logsErro, and the run
 * returns true only when none were recorded.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoPedidoExportacaoFaturamento : ServicoPedidoExportacao
    {
        public ServicoPedidoExportacaoFaturamento(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {            
        }

        public ServicoPedidoExportacaoFaturamento(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) 
                                                        : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {            
        }

        /// <summary>
        /// Like BuscarCodigoPedidosLogsPorErro, but it loads the invoices for the logged order
        /// codes instead of returning the codes themselves. The log rows are deleted before the
        /// reload.
        /// </summary>
        private List<NotaFiscal> BuscarCodigosLogFaturamento()
        {
            var logsErro = BuscarCodigosLogPorErro(Erro.InserirNotaFiscal);

            if (!logsErro.Any())
                return new List<NotaFiscal>();

            ExcluirRegistrosLogs(logsErro.Select(x => x.Codigo).ToList());
            return BuscarNotasFiscaisPorCodigo(logsErro.Select(x => x.CodigoRegistro).ToList());
        }

        private void FaturarPedido(NotaFiscal notaFiscal)
        {
            try
            {
                // The status change to pedido_em_separacao runs only if the invoice insert did not
                // throw. If the status call throws after a successful insert, the failure is still
                // logged as InserirNotaFiscal, so a retry sends the invoice again.
                ApiEcommerce.OperacoesPedido.InserirNotaFiscal(notaFiscal);
                ApiEcommerce.OperacoesPedido.AlterarSituacao(int.Parse(notaFiscal.CodigoPedido), "pedido_em_separacao");   
            }
            catch (ApiLojaIntegradaExcecao erro)
            {
                _logsErro.Add(GerarLog(notaFiscal.CodigoPedido,
                                       new ExcecaoEcommerce(Erro.InserirNotaFiscal,
                                       erro.Message)));
            }
            catch (Exception erro)
            {
                // GerarLog parses CodigoPedido here too, so a non-numeric code makes this catch
                // block throw.
                _logsErro.Add(GerarLog(notaFiscal.CodigoPedido,
                                       new ExcecaoEcommerce(Erro.SistemaMivorio,
                                       erro.Message)));
            }
        }

        private void FaturarPedidos(List<NotaFiscal> notasFiscais)
        {
            if (!notasFiscais.Any())
                return;

            notasFiscais.ForEach(x => FaturarPedido(x));
            // The parse is outside any try, so every CodigoPedido must be an int. Each invoice's
            // order is included here whether or not its export failed.
            AtualizarSituacaoPedidoEcommerceFaturamento(notasFiscais.Select(x => int.Parse(x.CodigoPedido)).ToList());
        }

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    FaturarPedidos(BuscarNotasFiscais());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    FaturarPedidos(BuscarCodigosLogFaturamento());
                    break;
                case OpcaoIntegracao.Completa:
                    // New invoices come first, then the logged ones. Concat keeps duplicates, so
                    // an invoice in both lists is sent twice.
                    FaturarPedidos(BuscarNotasFiscais()
                                                     .Concat(BuscarCodigosLogFaturamento()).ToList());
                    break;
            }

            FinalizarOperacao();

            return !_logsErro.Any();
        }
    }
}
