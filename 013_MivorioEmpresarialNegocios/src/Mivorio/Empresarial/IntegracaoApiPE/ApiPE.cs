/*
 * Calls the payment API to request a slip (boleto) and to read the slip payments it has been
 * notified of. Both calls go through Enviar<T>, which sends JSON and blocks on the reply. On any
 * non-2xx status it throws HttpRequestException with the status and body; otherwise it
 * deserializes the body into the requested type. The request and reply classes carry no
 * JsonProperty attributes, so their C# property names are the JSON names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boleto.Retornos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos.Retornos;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoApiPE.Api
{
    /// <summary>
    /// Cliente da API de pagamentos das pequenas empresas, que emite os boletos no gateway
    /// (MundiPagg) e guarda as notificações de pagamento. O endereço vem da configuração "UrlApiPE".
    /// </summary>
    public class ApiPE
    {
        /// <summary>
        /// Read once when the ApiPE is created; a missing setting leaves it null, and the first
        /// call throws NullReferenceException at TrimEnd.
        /// </summary>
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiPE"];

        /// <summary>
        /// Posts the whole order, gateway token included, to boletos and returns the slip's id and
        /// link; a refused order throws rather than returning null.
        /// </summary>
        public RetornoBoleto EnviarPedidoBoleto(EnviarPedidoBoleto pedido)
            => Enviar<RetornoBoleto>(HttpMethod.Post, "boletos", pedido);

        /// <summary>
        /// Os pagamentos de boletos notificados pelo gateway para o banco.
        /// </summary>
        public List<WebHookBoletosRetorno> BuscarWebHook(string numeroBanco)
            => Enviar<List<WebHookBoletosRetorno>>(HttpMethod.Get, "boletos/webhooks?banco=" + Uri.EscapeDataString(numeroBanco ?? string.Empty), null) ?? new List<WebHookBoletosRetorno>();

        /// <summary>
        /// Unlike ClienteTecnoSpeed, which hands back any status, this throws on failure, so
        /// callers get either a deserialized T or an exception. A 2xx body of null still yields
        /// default(T), which BuscarWebHook turns into an empty list.
        /// </summary>
        private T Enviar<T>(HttpMethod metodo, string recurso, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                // A null corpo, which BuscarWebHook passes, sends the request with no content.
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    // Read before the status check so that the error message can include the
                    // reply's text.
                    var conteudo = resposta.Content.ReadAsStringAsync().Result;
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"ApiPE (HTTP {(int)resposta.StatusCode}): {conteudo}");
                    return JsonConvert.DeserializeObject<T>(conteudo);
                }
            }
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos
{
    public class EnviarPedidoBoleto
    {
        /// <summary>
        /// Sent in the request body under this same name.
        /// </summary>
        public string TokenMundiPagg { get; set; }

        public Cliente Cliente { get; set; }

        public Envio Envio { get; set; }

        public List<Item> Itens { get; set; }

        public List<Pagamento> Pagamentos { get; set; }
    }

    public class Cliente
    {
        public string Nome { get; set; }

        public string Email { get; set; }

        public Endereco Endereco { get; set; }
    }

    public class Endereco
    {
        public string Rua { get; set; }

        public string Localizacao { get; set; }

        public string CEP { get; set; }

        public string Cidade { get; set; }

        public string Estado { get; set; }

        public string Pais { get; set; }
    }

    /// <summary>
    /// A entrega; os valores vão em centavos.
    /// </summary>
    public class Envio
    {
        public string Descricao { get; set; }

        public long QuantidadeEnvio { get; set; }

        public string NomeRecebedor { get; set; }

        public string TelefoneRecebedor { get; set; }

        public Endereco Endereco { get; set; }
    }

    public class Item
    {
        public string Descricao { get; set; }

        public int Quantidade { get; set; }

        public long Resultado { get; set; }
    }

    public class Pagamento
    {
        public Boleto Boleto { get; set; }
    }

    public class Boleto
    {
        public string Banco { get; set; }

        public string Instrucoes { get; set; }

        /// <summary>
        /// By default Json.NET writes a DateTime as ISO 8601 text, and the value's Kind decides
        /// whether an offset or Z is added.
        /// </summary>
        public DateTime DataVencimento { get; set; }

        public string NossoNumero { get; set; }

        public string NumeroDocumento { get; set; }

        public string Tipo { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boleto.Retornos
{
    /// <summary>
    /// Um pagamento de boleto notificado pelo gateway.
    /// </summary>
    public class WebHookBoletosRetorno
    {
        public string CodigoBoleto { get; set; }

        public string NossoNumero { get; set; }

        public string NumeroDocumento { get; set; }

        /// <summary>
        /// A decimal, so the amount paid is read without binary rounding.
        /// </summary>
        public decimal ValorPago { get; set; }
    }
}
