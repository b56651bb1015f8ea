/*
 * A generic JSON response envelope with a success flag, a payload of type T and an array of
 * messages.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Certificado
{
    public class RetornoApi<T>
    {
        [JsonProperty("sucesso")]
        public bool Sucesso { get; set; }

        [JsonProperty("dados")]
        public T Dados { get; set; }

        /// <summary>
        /// Bound to the JSON key "mensagens"; a response missing that key leaves this null.
        /// </summary>
        [JsonProperty("mensagens")]
        public string[] Mensagem { get; set; }
    }
}
