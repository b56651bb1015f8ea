/*
 * Tax block of the response: shipment totals plus an array of calculated tax entries.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Tributos
    {
        [JsonProperty("mercadoria")]
        public Mercadoria Mercadoria { get; set; }

        [JsonProperty("tributosCalculados")]
        public TributosCalculado[] TributosCalculados { get; set; }
    }
}
