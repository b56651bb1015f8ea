/*
 * Sends every provider call. ClienteTecnoSpeed builds the URL from the environment's base address,
 * adds the token header, serializes any body as JSON, waits for the reply and wraps it in a
 * RetornoDTo. RequisicoesServico maps its three service calls onto nfse/servico through that
 * client.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Servico;
using IntegradorTerceiroDocFiscal.Entidades.Interfaces;
using IntegradorTerceiroDocFiscal.Enums;
using Newtonsoft.Json;

namespace IntegradorTerceiroDocFiscal.TecnoSpeed
{
    /// <summary>
    /// Calls the provider's REST API. Its base address comes from the setting
    /// "UrlApiTecnoSpeedProducao" or "UrlApiTecnoSpeedTeste", by environment; the token goes in the
    /// x-api-key header.
    /// </summary>
    public class ClienteTecnoSpeed
    {
        private readonly string _urlBase;
        private readonly string _token;

        public ClienteTecnoSpeed(AmbienteEnum ambiente, string token)
        {
            // The enum's name completes the key, so Producao reads UrlApiTecnoSpeedProducao; a
            // missing setting leaves the base null, and the first Enviar throws
            // NullReferenceException.
            _urlBase = ConfigurationManager.AppSettings["UrlApiTecnoSpeed" + ambiente];
            _token = token;
        }

        public RetornoDTo Enviar(HttpMethod metodo, string recurso, object corpo = null)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                requisicao.Headers.Add("x-api-key", _token);
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                // Blocks on the task, so a network failure surfaces as AggregateException. Any
                // HTTP status, 4xx or 5xx included, returns normally with Sucesso false and the
                // body in Dados.
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    return new RetornoDTo
                    {
                        Sucesso = resposta.IsSuccessStatusCode,
                        StatusRetorno = (Entidades.Enums.StatusRetornoEnum)(int)resposta.StatusCode,
                        Dados = resposta.Content.ReadAsStringAsync().Result
                    };
                }
            }
        }
    }

    /// <summary>
    /// The provider's service records (nfse/servico).
    /// </summary>
    public class RequisicoesServico : IMetodosServico
    {
        private readonly ClienteTecnoSpeed _cliente;

        public RequisicoesServico(ClienteTecnoSpeed cliente)
        {
            _cliente = cliente;
        }

        public RetornoDTo Emitir(ServicoDTo servico) => _cliente.Enviar(HttpMethod.Post, "nfse/servico", servico);

        /// <summary>
        /// A null id is not replaced with an empty string here, so it throws ArgumentNullException
        /// before any request is made.
        /// </summary>
        public RetornoDTo Consultar(string idServico) => _cliente.Enviar(HttpMethod.Get, "nfse/servico/" + Uri.EscapeDataString(idServico));

        public RetornoDTo Alterar(string idServico) => _cliente.Enviar(new HttpMethod("PATCH"), "nfse/servico/" + Uri.EscapeDataString(idServico));
    }
}
