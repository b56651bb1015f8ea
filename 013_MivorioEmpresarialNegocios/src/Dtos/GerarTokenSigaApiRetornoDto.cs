/*
 * Adds the JSON "error" field to the token response; IsSucesso holds when that field is empty or
 * absent.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class GerarTokenSigaApiRetornoDto : AbstractTokenApiDto
    {
        [JsonProperty("error")]
        public string Erro { get; set; }

        [JsonIgnore]
        public bool IsSucesso => string.IsNullOrWhiteSpace(Erro);
    }
}
