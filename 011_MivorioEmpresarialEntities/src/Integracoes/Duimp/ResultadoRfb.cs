/*
 * One risk analysis result, pairing a body name with its result string.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class ResultadoRfb
    {
        [JsonProperty("orgao")]
        public string Orgao { get; set; }

        [JsonProperty("resultado")]
        public string Resultado { get; set; }
    }
}
