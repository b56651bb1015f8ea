/*
 * Maps an error body from the SIGA API, holding an id, message, field and detail.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaFalhaRetornoDto
    {
        [JsonProperty("id")]
        public string IdIntegracao { get; set; }

        [JsonProperty("message")]
        public string MensagemErro { get; set; }

        [JsonProperty("field")]
        public string Campo { get; set; }

        [JsonProperty("detail")]
        public string Detalhe { get; set; }

        /// <summary>
        /// True when no message came back: null, "" or whitespace only.
        /// </summary>
        [JsonIgnore]
        public bool IsSucesso => string.IsNullOrWhiteSpace(MensagemErro);
    }
}
