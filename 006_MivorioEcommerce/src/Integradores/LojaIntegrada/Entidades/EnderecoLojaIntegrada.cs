/*
 * An address as carried in JSON. It is used inside a customer's address list and also as the base
 * of the delivery address type. Every field is a plain string except the numeric id and the
 * main-address flag.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class EnderecoLojaIntegrada
    {
        [JsonProperty(PropertyName = "bairro")]
        public string Bairro { get; set; }

        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        /// <summary>
        /// Held as text, so a postal code with leading zeros keeps them, e.g. "01310100".
        /// </summary>
        [JsonProperty(PropertyName = "cep")]
        public string CEP { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// The customer arrives as a resource path. The pattern's group captures the trailing
        /// digits, so "/api/v1/cliente/42" gives "42". The property carries only a get-side
        /// conversion rule, with no matching set rule.
        /// </summary>
        [ConversaoGet(TipoConversaoRestricao.ECompararCaminho, TipoRestricao.Nao, "/api/v1/cliente/(\\d+)")]
        [JsonProperty(PropertyName = "cliente")]
        public string CodigoExternoCliente { get; set; }

        [JsonProperty(PropertyName = "complemento")]
        public string Complemento { get; set; }

        [JsonProperty(PropertyName = "estado")]
        public string Estado { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "cidade")]
        public string NomeCidade { get; set; }

        [JsonProperty(PropertyName = "numero")]
        public string Numero { get; set; }

        [JsonProperty(PropertyName = "pais")]
        public string Pais { get; set; }

        /// <summary>
        /// A plain bool, so an address whose JSON lacks "principal" reads as false.
        /// </summary>
        [JsonProperty(PropertyName = "principal")]
        public bool Principal { get; set; }

        [JsonProperty(PropertyName = "referencia")]
        public string Referencia { get; set; }

        [JsonProperty(PropertyName = "endereco")]
        public string Rua { get; set; }
    }
}
