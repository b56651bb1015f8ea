/*
 * Groups an item's merchandise values with its applied and calculated taxes. Applied taxes stay
 * untyped objects, calculated ones deserialize to TributosCalculadoItem, and a missing array stays
 * null.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class TributosItem
    {
        [JsonProperty("mercadoria")]
        public TributosMercadoria Mercadoria { get; set; }

        [JsonProperty("tributosAplicados")]
        public object[] TributosAplicados { get; set; }

        [JsonProperty("tributosCalculados")]
        public TributosCalculadoItem[] TributosCalculados { get; set; }
    }
}
