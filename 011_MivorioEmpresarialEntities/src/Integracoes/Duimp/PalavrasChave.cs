/*
 * One keyword of an instruction document, as a numeric code and a text value.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class PalavrasChave
    {
        [JsonProperty("codigo")]
        public long Codigo { get; set; }

        [JsonProperty("valor")]
        public string Valor { get; set; }
    }
}
