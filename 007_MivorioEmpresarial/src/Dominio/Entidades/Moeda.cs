/*
 * JSON shape of a currency. Newtonsoft.Json reads and writes these public fields under the
 * lower-case names given, such as simbolo for Sigla.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class Moeda
    {
        [JsonProperty(PropertyName = "codBancoCentral")]
        public string CodigoMoeda;

        [JsonProperty(PropertyName = "descricao")]
        public string Descricao;

        [JsonProperty(PropertyName = "simbolo")]
        public string Sigla;

        [JsonProperty(PropertyName = "pais")]
        public string NomePais;
    }
}
