/*
 * Freight for an item, holding only the BRL value as unparsed text.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class Frete
    {
        [JsonProperty("valorBRL")]
        public string ValorBRL { get; set; }
    }
}
