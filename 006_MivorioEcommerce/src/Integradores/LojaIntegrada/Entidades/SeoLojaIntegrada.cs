/*
 * Newtonsoft.Json shape of an SEO record. base_uri holds a resource path whose trailing digits are
 * read out as the owning entity's code. A read-only Origem exposes the same path for a second
 * regex, which pulls out the resource name.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class SeoLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// The regex accepts any resource segment of letters, digits or hyphens. On
        /// "/api/v1/produto/5" the group captures "5".
        /// </summary>
        [JsonProperty(PropertyName = "base_uri")]
        [ConversaoSet(TipoConversao.GerarUrlPeloCodigo)]
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/[A-Za-z0-9\-]+/(\d+)")]
        public string CodigoExternoEntidade { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Descricao { get; set; }

        /// <summary>
        /// Separator conversions apply in both directions to the keyword string.
        /// </summary>
        [JsonProperty(PropertyName = "keyword")]
        [ConversaoSet(TipoConversao.SeparadorSet)]
        [ConversaoGet(TipoConversao.SeparadorGet)]
        public string PalavrasChaves { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Titulo { get; set; }

        /// <summary>
        /// Has a getter only and returns CodigoExternoEntidade. Its regex captures the segment
        /// name, so "/api/v1/produto/5" yields "produto", which is then mapped to the OrigemSeo
        /// enum.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Enum, typeof(OrigemSeo))]
        [ConversaoGet(TipoConversaoRestricao.Regex, TipoRestricao.EhString, @"/api/v1/([A-Za-z0-9\-]+)/[\d+]")]
        public string Origem => CodigoExternoEntidade;
    }
}
