/*
 * A customer group as listed in JSON: its path, id, name, and whether it is the default group.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class GrupoLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "padrao")]
        public bool Padrao { get; set; }
    }
}
