using System;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoStone.Api
{
    /// <summary>
    /// Cliente da API de pedidos da Stone. O endereço vem da configuração "UrlApiStone"; a chave
    /// secreta da empresa vai como usuário da autenticação básica.
    /// </summary>
    public class ApiStone
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiStone"];

        /// <summary>
        /// Fecha o pedido com o estado dado (por exemplo { status = "paid" }) e devolve a resposta.
        /// </summary>
        public string FechamentoPedido(string tokenAcesso, string codigoPedido, object fechamento)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(new HttpMethod("PATCH"), _urlBase.TrimEnd('/') + "/orders/" + Uri.EscapeDataString(codigoPedido) + "/closed"))
            {
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes((tokenAcesso ?? string.Empty) + ":")));
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(fechamento), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    var conteudo = resposta.Content.ReadAsStringAsync().Result;
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"Stone (HTTP {(int)resposta.StatusCode}): {conteudo}");
                    return conteudo;
                }
            }
        }
    }
}
