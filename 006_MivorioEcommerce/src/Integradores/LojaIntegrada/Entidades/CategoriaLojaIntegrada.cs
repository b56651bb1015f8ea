/*
 * Describes a category exchanged as JSON with the remote store API. Most properties are left out
 * of written JSON when null or default. The parent and SEO references also carry mapper attributes
 * holding their resource path prefix and an id-extracting regex.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class CategoriaLojaIntegrada
    {
        /// <summary>
        /// Both ignore settings drop this key from outgoing JSON when the value is null or default,
        /// so unset properties are not written.
        /// </summary>
        [JsonProperty(PropertyName = "apelido", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Apelido { get; set; }

        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? Codigo { get; set; }

        /// <summary>
        /// As a long, zero counts as the default and is left out, so a category with no id yet is
        /// written without an "id" key.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long CodigoExterno { get; set; }

        /// <summary>
        /// The regex captures the digits of a path such as "/api/v1/categoria/42", giving "42".
        /// This property has no ignore settings, so a null parent is written as "categoria_pai":
        /// null.
        /// </summary>
        [ConversaoSet(TipoConversaoRestricao.PrefixoPosfixoConversao, TipoRestricao.Prefixo, "/api/v1/categoria/")]
        [ConversaoGet(TipoConversaoRestricao.ExpressaoRegularConversao, TipoRestricao.Nenhuma, @"/api/v1/categoria/(\d+)")]
        [JsonProperty(PropertyName = "categoria_pai")]
        public string CodigoExternoPai { get; set; }

        [ConversaoSet(TipoConversaoRestricao.PrefixoConversao, TipoRestricao.Prefixo, "/api/v1/seo/")]
        [ConversaoGet(TipoConversaoRestricao.ECompararCaminho, TipoRestricao.Nenhuma, @"/api/v1/seo/(\d+)")]
        [JsonProperty(PropertyName = "seo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoExternoSEO { get; set; }

        [JsonProperty(PropertyName = "descricao", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Descricao { get; set; }

        [JsonProperty(PropertyName = "nome", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Nome { get; set; }
    }
}
