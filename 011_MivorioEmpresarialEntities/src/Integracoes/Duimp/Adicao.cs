/*
 * Maps one addition from the JSON return: its number and the indices of the items it groups.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Adicao
    {
        [JsonProperty("numero")]
        public long Numero { get; set; }

        [JsonProperty("itens")]
        public long[] Itens { get; set; }
    }
}
