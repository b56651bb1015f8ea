/*
 * Product reference of an import item. Code, version and NCM are longs, so a missing key leaves 0
 * and a JSON null throws, while the responsible party identifier is a string.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class Produto
    {
        [JsonProperty("codigo")]
        public long Codigo { get; set; }

        [JsonProperty("versao")]
        public long Versao { get; set; }

        [JsonProperty("niResponsavel")]
        public string NiResponsavel { get; set; }

        [JsonProperty("ncm")]
        public long Ncm { get; set; }
    }
}
