using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using Mivorio.Empresarial.IntegracaoWebHookStone.Entidades;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoWebHookStone.Api
{
    /// <summary>
    /// Busca no serviço de webhooks da Mivorio a notificação da Stone de um pagamento (de um
    /// pedido do Empresarial ou de uma venda do PDV). O endereço vem da configuração
    /// "UrlApiWebHookStone"; sem notificação, a resposta é null.
    /// </summary>
    public class ApiBaseWebHook
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiWebHookStone"];
        private readonly string _codigoStone;
        private readonly bool _pagamentoPdv;

        public ApiBaseWebHook(string codigoStone, bool pagamentoPdv)
        {
            _codigoStone = codigoStone;
            _pagamentoPdv = pagamentoPdv;
        }

        public WebHookResponse ExecutarRequisicao()
        {
            using (var cliente = new HttpClient())
            using (var resposta = cliente.GetAsync(_urlBase.TrimEnd('/') + "/webhooks/" + Uri.EscapeDataString(_codigoStone) + "?pdv=" + (_pagamentoPdv ? "true" : "false")).Result)
            {
                if (resposta.StatusCode == HttpStatusCode.NotFound)
                    return null;
                var conteudo = resposta.Content.ReadAsStringAsync().Result;
                if (!resposta.IsSuccessStatusCode)
                    throw new HttpRequestException($"WebHook Stone (HTTP {(int)resposta.StatusCode}): {conteudo}");
                return JsonConvert.DeserializeObject<WebHookResponse>(conteudo);
            }
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoWebHookStone.Entidades
{
    /// <summary>
    /// A notificação de pagamento: os dados do cartão vêm em data.metadata.
    /// </summary>
    public class WebHookResponse
    {
        [JsonProperty("data")]
        public WebHookDados Data { get; set; }
    }

    public class WebHookDados
    {
        [JsonProperty("metadata")]
        public WebHookMetadados Metadata { get; set; }
    }

    public class WebHookMetadados
    {
        [JsonProperty("scheme_name")]
        public string SchemeName { get; set; }

        [JsonProperty("account_funding_source")]
        public string AccountFundingSource { get; set; }

        [JsonProperty("authorization_code")]
        public string AuthorizationCode { get; set; }

        [JsonProperty("installment_quantity")]
        public string InstallmentQuantity { get; set; }
    }
}
