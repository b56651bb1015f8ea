/*
 * Deserializes an error body from the API. The "error" and "erro" fields are typed object, so a
 * string, object or array value deserializes without a type error.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes
{
    public class ErroLojaIntegrada
    {
        [JsonProperty(PropertyName = "msg")]
        public string Mensagem { get; set; }

        [JsonProperty(PropertyName = "error")]
        public object MensagemErro { get; set; }

        [JsonProperty(PropertyName = "erro")]
        public object Erro { get; set; }
    }
}
