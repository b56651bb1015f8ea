/*
 * Single-code wrapper reused in item data for indicators, the valuation method and countries.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class IndicadorCompradorVendedor
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }
    }
}
