using System;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Conta;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido;
using Mivorio.Empresarial.IntegracaoStone.Requisicao;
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
        /// Cria o pedido em aberto para o terminal e devolve o pedido criado (com o seu Id).
        /// </summary>
        public RetornoPedido EnviarPedido(Pedido objeto, string tokenAcesso)
        {
            return JsonConvert.DeserializeObject<RetornoPedido>(Enviar(HttpMethod.Post, "/orders", tokenAcesso, objeto, null));
        }

        /// <summary>
        /// Envia ao terminal a imagem da nota do pedido já pago.
        /// </summary>
        public string ImprimirNotaFiscal(string tokenAcesso, string codigoPedido, ImpressaoNFCe impressao)
        {
            return Enviar(HttpMethod.Post, "/orders/" + Uri.EscapeDataString(codigoPedido) + "/print", tokenAcesso, impressao, null);
        }

        /// <summary>
        /// Ativa o Stone Code da conta da chave de ativação; a AMK vai no cabeçalho "amk".
        /// </summary>
        public string AtivacaoContaStone(string tokenAcesso, string chaveAtivacao, AtivacaoConta ativacaoConta, string amkAtivacao)
        {
            return Enviar(new HttpMethod("PATCH"), "/accounts/" + Uri.EscapeDataString(chaveAtivacao ?? string.Empty) + "/stone-settings", tokenAcesso, ativacaoConta, amkAtivacao);
        }

        private string Enviar(HttpMethod metodo, string rota, string tokenAcesso, object corpo, string amk)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + rota))
            {
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes((tokenAcesso ?? string.Empty) + ":")));
                if (amk != null)
                    requisicao.Headers.Add("amk", amk);
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    var conteudo = resposta.Content.ReadAsStringAsync().Result;
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"Stone (HTTP {(int)resposta.StatusCode}): {conteudo}");
                    return conteudo;
                }
            }
        }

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
