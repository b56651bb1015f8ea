/*
 * Embarkation-place and customs values in BRL as non-nullable doubles. A missing key gives 0 and a
 * JSON null throws.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class TributosMercadoria
    {
        [JsonProperty("valorLocalEmbarqueBRL")]
        public double ValorLocalEmbarqueBrl { get; set; }

        [JsonProperty("valorAduaneiroBRL")]
        public double ValorAduaneiroBrl { get; set; }
    }
}
