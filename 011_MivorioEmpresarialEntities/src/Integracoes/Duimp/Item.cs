/*
 * One item reference in the response: its index and a link string, without the item data itself.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Item
    {
        [JsonProperty("indice")]
        public long Indice { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }
    }
}
