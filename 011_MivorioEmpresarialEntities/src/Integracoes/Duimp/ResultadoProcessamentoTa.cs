/*
 * Result of processing the administrative treatment: a processing date and a consolidated result,
 * both kept as unparsed strings.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class ResultadoProcessamentoTa
    {
        [JsonProperty("dataProcessamento")]
        public string DataProcessamento { get; set; }

        [JsonProperty("resultadoConsolidadoTA")]
        public string ResultadoConsolidadoTa { get; set; }
    }
}
