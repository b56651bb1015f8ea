/*
 * Sends shipment tracking for local orders to the e-commerce platform and moves those orders to
 * the sent status. ExecutarIntegracao takes RastreamentoPedido records from pending shipments,
 * from earlier AtualizarRastreamento logs, or from both. EnviarRastreio sends each record through
 * AtualizarRastreioPedido, then marks the whole batch locally as Enviado. Errors are gathered in
 * _logsErro without stopping the batch, and the run returns true only when none occurred.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoPedidoExportacaoRastreamento : ServicoPedidoExportacao
    {
        public ServicoPedidoExportacaoRastreamento(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {            
        }

        public ServicoPedidoExportacaoRastreamento(IRepositorioBase repositorioBase, 
                                              int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, 
                                                                                                             codigoEmpresa,
                                                                                                             codigoFilial,
                                                                                                             codigoUsuario)
        {            
        }

        /// <summary>
        /// Reads and deletes the AtualizarRastreamento logs, then loads the tracking data for the
        /// logged order codes, so a retried order that fails again needs a new log entry.
        /// </summary>
        private List<RastreamentoPedido> BuscarRastreioLogs()
        {
            var logsErro = BuscarCodigosLogPorErro(Erro.AtualizarRastreamento);

            if (!logsErro.Any())
                return new List<RastreamentoPedido>();

            ExcluirRegistrosLogs(logsErro.Select(x => x.Codigo).ToList());
            return BuscarDadosRastreamentosPorCodigo(logsErro.Select(x => x.CodigoRegistro).ToList());
        }

        private void EnviarRastreio(List<RastreamentoPedido> rastreios)
        {
            if (!rastreios.Any())
                return;

            rastreios.ForEach(x => AtualizarRastreioPedido(x));
            // Uses CodigoPedido, not CodigoExterno, and covers every record, including those whose
            // remote update failed.
            AtualizarSituacaoPedidosEcommerce(rastreios.Select(x => x.CodigoPedido).ToList(), SituacaoEcommerce.Enviado);
        }

        private void AtualizarRastreioPedido(RastreamentoPedido rastreio)
        {
            try
            {
                // The tracking update is addressed by CodigoExterno, while the status change below
                // uses CodigoPedido. The platform's response is stored against CodigoEnvio before
                // the status changes. A throw at any step skips the steps after it.
                var retorno = ApiEcommerce.OperacoesPedido.AtualizarRastreamento(rastreio.CodigoExterno, rastreio.Objeto);
                AtualizarDadosEnvio(retorno, rastreio.CodigoEnvio);
                ApiEcommerce.OperacoesPedido.AlterarSituacao(rastreio.CodigoPedido, "pedido_enviado");
            }
            catch (ApiLojaIntegradaExcecao erro)
            {
                // Also reached when AtualizarDadosEnvio or the status change fails after the
                // tracking was accepted, so a log retry sends the tracking again.
                _logsErro.Add(GerarLog(rastreio.CodigoPedido.ToString(),
                                       new ExcecaoEcommerce(Erro.AtualizarRastreamento,
                                       erro.Message)));
            }
            catch (Exception erro)
            {
                // Logged as SistemaMivorio, which BuscarRastreioLogs does not read.
                _logsErro.Add(GerarLog(rastreio.CodigoPedido.ToString(),
                                       new ExcecaoEcommerce(Erro.SistemaMivorio,
                                       erro.Message)));
            }
        }

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    EnviarRastreio(BuscarDadosRastreamentos());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    EnviarRastreio(BuscarRastreioLogs());
                    break;
                case OpcaoIntegracao.Completa:
                    // Pending tracking data is fetched before the logs are read and deleted.
                    // Concat keeps duplicates, so a shipment in both lists is sent twice.
                    EnviarRastreio(BuscarDadosRastreamentos()
                                                     .Concat(BuscarRastreioLogs()).ToList());
                    break;
            }

            // Runs for every option, including a value the switch does not match.
            FinalizarOperacao();

            // True only if no record in this run added an entry to _logsErro.
            return !_logsErro.Any();
        }
    }
}
