/*
 * Marks one PluggTo order as billed. IntegrarProdutoStatus stores the given configuration and a
 * new IntegrationPluggTo client in static fields. It then sends the BILLED status for the given
 * order code, with a log line before and after the call. Any exception is recorded both as an
 * error entry of type PluggToPedido and in the log file, and is not rethrown.
 */
using IntegradorPluggTo.Enums;
using Mivorio.Empresarial.BD.Tabelas.Logs;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using System;
using IntegradorPluggTo;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using IntegradorPluggTo.Contracts;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using IntegradorPluggTo.Entities.Product;
using Mivorio.Empresarial.BD.Tabelas;
using IntegradorPluggTo.Entities.Place;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public static class IntegracaoPedidoStatusService
    {
        private static DadosConfiguracoesPluggto _configuracao;
        private static IntegrationPluggTo _requisicaoApi;

        public static void IntegrarProdutoStatus(DadosConfiguracoesPluggto configuracoes, string codigoIdPedidoPluggto)
        {
            try
            {
                // This must run first because the log calls and the API call below read the static
                // fields it sets. Each call overwrites those fields, so the last configuration
                // passed in is the one that stays stored.
                DefinirPropriedades(configuracoes);

                _configuracao.GerarArquivoLog("==== Inicio Rotina Atualização de Pedido Status para PluggTo ====");
                _requisicaoApi.UpdateOrderStatus(EStatusOrder.BILLED, codigoIdPedidoPluggto);
                _configuracao.GerarArquivoLog("==== Fim Rotina Atualização Pedido Status====");
            }
            catch (Exception ex)
            {
                // The exception is swallowed after these two log writes, so the caller gets no
                // failure signal.
                _configuracao.InserirLogErro("IntegrarProdutoStatus: " + ex.Message, TipoServicoIntegracao.PluggToPedido);
                _configuracao.GerarArquivoLog("Erro em atualizar status de pedido, mensagem de erro: " + ex.Message);
            }
        }

        private static void DefinirPropriedades(DadosConfiguracoesPluggto configuracao)
        {
            _configuracao = configuracao;
            _requisicaoApi = new IntegrationPluggTo(configuracao);
        }
    }
}
