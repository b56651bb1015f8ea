/*
 * Sends the invoice XML of a downloaded order to PluggTo. IntegrarXmlFaturamento stores the
 * configuration and a fresh API client in static fields, then asks BuscarValidarXmlFaturamento for
 * the XML bytes. Only when bytes come back does it post them under the type name "XmlFaturamento",
 * together with the order's PluggTo code and the shipping association's tracking id. Exceptions
 * are written to the error table as PluggToPedido and to the log file, and are not rethrown.
 */
using IntegradorPluggTo;
using Mivorio.Empresarial.BD.Tabelas.Logs;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public static class IntegracaoPedidoXmlServico
    {
        private static DadosConfiguracoesPluggto _configuracao;
        private static IntegrationPluggTo _requisicaoApi;

        public static void IntegrarXmlFaturamento(DadosConfiguracoesPluggto configuracoes, PedidoBaixadoMercos pedido)
        {
            try
            {
                DefinirPropriedades(configuracoes);

                var XmlParseado = BuscarValidarXmlFaturamento(pedido);

                // A null result means the order is not linked to PluggTo, has no tracking id, or
                // has no note XML. In that case the method ends with no log at all.
                if (XmlParseado != null)
                {
                    _configuracao.GerarArquivoLog("==== Inicio Rotina Envio de XML de Faturamento para PluggTo ====");
                    _requisicaoApi.XmlIntegrator(XmlParseado, "XmlFaturamento", pedido.CodigoPedidoPluggTo, pedido.AssociationPedidoEcommerceEnvio.CodigoRastreioIdPluggTo);
                    _configuracao.GerarArquivoLog("==== Fim Rotina Envio de XML de Faturamento para PluggTo ====");
                }
            }
            catch (System.Exception ex)
            {
                _configuracao.InserirLogErro(ex.Message, TipoServicoIntegracao.PluggToPedido);
                _configuracao.GerarArquivoLog("Erro em enviar o XML de faturamento para o pedido, mensagem de erro: " + ex.Message);
            }
        }

        private static void DefinirPropriedades(DadosConfiguracoesPluggto configuracao)
        {
            _configuracao = configuracao;
            _requisicaoApi = new IntegrationPluggTo(configuracao);
        }

        /// <summary>
        /// Returns null unless both the PluggTo order code and the tracking id are non-empty.
        /// Otherwise it prefers the XML of the first fiscal note and falls back to the first of the
        /// other notes. The ?. handles a missing shipping association, but both note collections
        /// are read without a null check.
        /// </summary>
        private static byte[] BuscarValidarXmlFaturamento(PedidoBaixadoMercos pedido)
        {
            if (string.IsNullOrEmpty(pedido.CodigoPedidoPluggTo) || string.IsNullOrEmpty(pedido.AssociationPedidoEcommerceEnvio?.CodigoRastreioIdPluggTo))
            {
                return null;
            }

            if (pedido.AssociationNotaFiscal.Count > 0)
            {
                return pedido.AssociationNotaFiscal.First().Xml;
            }
            else if (pedido.AssociationOutrasNotas.Count > 0)
            {
                return pedido.AssociationOutrasNotas.First().Xml;
            }
            else
            {
                return null;
            }
        }
    }
}
