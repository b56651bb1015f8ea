/*
 * Tax type of a payment, kept as a plain string.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Tributo
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }
    }
}
