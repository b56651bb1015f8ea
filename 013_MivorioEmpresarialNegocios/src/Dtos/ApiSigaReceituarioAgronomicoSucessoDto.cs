/*
 * Reads "codReceita" from a SIGA success response into IdIntegracao.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaReceituarioAgronomicoSucessoDto
    {
        [JsonProperty("codReceita")]
        public long IdIntegracao { get; set; }
    }
}
