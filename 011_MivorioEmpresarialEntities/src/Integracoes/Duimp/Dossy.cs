/*
 * Maps a dossier reference and keeps its number as text, not as a number.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Dossy
    {
        [JsonProperty("numero")]
        public string Numero { get; set; }
    }
}
