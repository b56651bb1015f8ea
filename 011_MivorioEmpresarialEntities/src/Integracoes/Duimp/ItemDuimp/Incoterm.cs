/*
 * Maps an incoterm as a code string plus an untyped complement that accepts any JSON value.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class Incoterm
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        [JsonProperty("complemento")]
        public object Complemento { get; set; }
    }
}
