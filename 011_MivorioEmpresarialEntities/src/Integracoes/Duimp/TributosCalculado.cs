/*
 * One calculated tax: its type string and its breakdown of BRL amounts.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class TributosCalculado
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        [JsonProperty("valoresBRL")]
        public ValoresBrl ValoresBrl { get; set; }
    }
}
