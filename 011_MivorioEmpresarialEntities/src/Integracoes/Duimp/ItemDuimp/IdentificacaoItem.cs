/*
 * Identifies an item by the declaration number as text, a version, and the item number within the
 * declaration.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class IdentificacaoItem
    {
        [JsonProperty("numero")]
        public string Numero { get; set; }

        [JsonProperty("versao")]
        public long Versao { get; set; }

        [JsonProperty("numeroItem")]
        public long NumeroItem { get; set; }
    }
}
