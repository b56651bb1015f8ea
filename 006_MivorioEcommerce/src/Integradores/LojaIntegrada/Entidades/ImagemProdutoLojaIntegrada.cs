/*
 * A product image in JSON. It links to its product by resource path and carries its position, main
 * flag, MIME type and URL. The path and id are omitted from outgoing JSON while unset.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class ImagemProdutoLojaIntegrada
    {
        [JsonProperty(PropertyName = "caminho", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CaminhoImagem { get; set; }

        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? CodigoExterno { get; set; }

        /// <summary>
        /// The get rule pulls the product id from a path, so "/api/v1/produto/5" gives "5". The set
        /// rule uses TipoRestricao.Format, where the grid variation uses Nao.
        /// </summary>
        [ConversaoSet(TipoConversaoRestricao.ConverterRestricao, TipoRestricao.Format, "/api/v1/produto/")]
        [ConversaoGet(TipoConversaoRestricao.ECompararCaminho, TipoRestricao.Nao, "/api/v1/produto/(\\d+)")]
        [JsonProperty(PropertyName = "produto")]
        public string CodigoExternoProduto { get; set; }

        /// <summary>
        /// Nullable and without ignore handling, so an unset position is written as null.
        /// </summary>
        [JsonProperty(PropertyName = "posicao")]
        public int? Posicao { get; set; }

        [JsonProperty(PropertyName = "principal")]
        public bool Principal { get; set; }

        /// <summary>
        /// The enum can't be null, so NullValueHandling.Ignore matters only on read. A JSON null
        /// for "mime" is skipped and the enum keeps its default instead of failing conversion.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoImagemLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(TipoImagem))]
        [JsonProperty(PropertyName = "mime", NullValueHandling = NullValueHandling.Ignore)]
        public TipoImagemLojaIntegrada TipoImagem { get; set; }

        [JsonProperty(PropertyName = "imagem_url")]
        public string URLImagem { get; set; }

        /// <summary>
        /// Left out of outgoing JSON when null.
        /// </summary>
        [JsonProperty(PropertyName = "id_anymarket", NullValueHandling = NullValueHandling.Ignore)]
        public string IdAnymarket { get; set; }
    }
}
