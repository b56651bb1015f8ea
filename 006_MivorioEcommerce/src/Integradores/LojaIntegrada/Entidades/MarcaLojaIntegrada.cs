/*
 * A brand record as JSON, visible only inside this assembly. Every field except the nickname is
 * dropped from outgoing JSON when null or default, so only the fields that are set get written.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    internal class MarcaLojaIntegrada
    {
        /// <summary>
        /// The only field with no ignore handling, so it is written even when null.
        /// </summary>
        [JsonProperty(PropertyName = "apelido")]
        public string Apelido { get; set; }

        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "imagem", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CaminhoImagem { get; set; }

        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? Codigo { get; set; }

        /// <summary>
        /// A long, unlike the int ids of the sibling entity types. An id of 0 is omitted on write.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "descricao", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Descricao { get; set; }

        [JsonProperty(PropertyName = "nome", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Nome { get; set; }
    }
}
