/*
 * An order line as exchanged in JSON, holding prices, dimensions, quantity, SKU and the product.
 * The product may arrive either as a typed object or as raw JSON. The computed Codigo reads the
 * product's code from whichever form is present and is itself kept out of serialization. The order
 * link is a path whose get rule captures the number, so "/api/v1/pedido/301" gives "301".
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class ItemPedidoLojaIntegrada
    {
        /// <summary>
        /// Computed on every read and never stored, so it always follows the current Produto.
        /// </summary>
        [JsonIgnore]
        public long Codigo
        {

            get
            {
                // A Produto already typed as ProdutoLojaIntegrada is used directly, with no
                // parsing.
                var produtoConvertido = Produto as ProdutoLojaIntegrada;

                if (produtoConvertido != null)
                {
                    return produtoConvertido.Codigo.Value;
                }

                // Otherwise Produto holds what Json.NET produced for an object-typed member,
                // typically a JObject. Its ToString gives JSON text, which is parsed again into
                // ProdutoLojaIntegrada to reach its code.
                return JsonConvert.DeserializeObject<ProdutoLojaIntegrada>(Produto.ToString()).Codigo.Value;
            }
        }

        /// <summary>
        /// This property and CodigoExternoProduto have no JsonProperty, so under default Json.NET
        /// settings they use their own names.
        /// </summary>
        public int CodigoExternoPai { get; set; }

        /// <summary>
        /// Holds a path built with the order prefix, matching the JSON key "pedido".
        /// </summary>
        [ConversaoSet(TipoConversaoRestricao.ConverterRestricao, TipoRestricao.Format, "/api/v1/pedido/")]
        [ConversaoGet(TipoConversaoRestricao.ECompararCaminho, TipoRestricao.Nao, "/api/v1/pedido/(\\d+)")]
        [JsonProperty(PropertyName = "pedido")]
        public string CodigoExternoPedido { get; set; }

        public int CodigoExternoProduto { get; set; }

        [JsonProperty(PropertyName = "disponibilidade")]
        public int Disponibilidade { get; set; }

        [JsonProperty(PropertyName = "largura")]
        public decimal? Largura { get; set; }

        [JsonProperty(PropertyName = "linha")]
        public int Linha { get; set; }

        [JsonProperty(PropertyName = "sku")]
        public string LocalizacaoEstoque { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "peso")]
        public decimal? Peso { get; set; }

        [JsonProperty(PropertyName = "preco_cheio")]
        public decimal PrecoCheio { get; set; }

        [JsonProperty(PropertyName = "preco_custo")]
        public decimal? PrecoCusto { get; set; }

        [JsonProperty(PropertyName = "preco_promocional")]
        public decimal? PrecoPromocional { get; set; }

        [JsonProperty(PropertyName = "preco_subtotal")]
        public decimal PrecoSubTotal { get; set; }

        [JsonProperty(PropertyName = "preco_venda")]
        public decimal PrecoVenda { get; set; }

        /// <summary>
        /// Typed as object so the same key can hold either a typed product or raw JSON; Codigo
        /// handles both forms.
        /// </summary>
        [JsonProperty(PropertyName = "produto")]
        public object Produto { get; set; }

        [JsonProperty(PropertyName = "profundidade")]
        public int? Profundidade { get; set; }

        /// <summary>
        /// The key is capitalized, unlike its neighbours. Json.NET writes "Quantidade" and matches
        /// it case-insensitively on read.
        /// </summary>
        [JsonProperty(PropertyName = "Quantidade")]
        public decimal Quantidade { get; set; }

        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoProdutoLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(Mivorio.Ecommerce.Enumeradores.TipoProduto))]
        [JsonProperty(PropertyName = "tipo")]
        public TipoProdutoLojaIntegrada TipoProduto { get; set; }

        [JsonProperty(PropertyName = "altura")]
        public decimal? ValorAltura { get; set; }
    }
}
