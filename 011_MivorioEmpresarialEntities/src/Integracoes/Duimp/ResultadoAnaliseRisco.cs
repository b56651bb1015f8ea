/*
 * Maps the risk analysis: a consolidated channel string, typed resultadoRFB entries and untyped
 * resultadoAnuente entries.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class ResultadoAnaliseRisco
    {
        [JsonProperty("canalConsolidado")]
        public string CanalConsolidado { get; set; }

        [JsonProperty("resultadoRFB")]
        public ResultadoRfb[] ResultadoRfb { get; set; }

        [JsonProperty("resultadoAnuente")]
        public object[] ResultadoAnuente { get; set; }
    }
}
