/*
 * One calculated tax: its type string, its BRL values and the record of how they were computed.
 * Either nested object is null when its key is missing.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class TributosCalculadoItem
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        [JsonProperty("valoresBRL")]
        public ValoresBrl ValoresBrl { get; set; }

        [JsonProperty("memoriaCalculo")]
        public MemoriaCalculo MemoriaCalculo { get; set; }
    }
}
