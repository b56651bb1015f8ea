/*
 * Newtonsoft.Json shape of a product price. Most keys are left out of written JSON when their
 * value is null or the type's default.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class PrecoLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        /// <summary>
        /// DefaultValueHandling.Ignore drops a Codigo of 0 from written JSON.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Codigo { get; set; }

        /// <summary>
        /// JsonIgnore keeps this property out of Newtonsoft serialization. The conversion
        /// attributes pair the prefix "/api/v1/produto/" with a regex whose digit group, on
        /// "/api/v1/produto/123", captures "123".
        /// </summary>
        [JsonProperty(PropertyName = "produto", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [ConversaoSet(TipoConversaoRestricao.Concatenar, TipoRestricao.EhNumero, "/api/v1/produto/")]
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/produto/(\d+)")]
        [JsonIgnore]
        public string CodigoExternoProduto { get; set; }

        [JsonProperty(PropertyName = "cheio", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal? ValorCheio { get; set; }

        [JsonProperty(PropertyName = "custo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal? ValorCusto { get; set; }

        /// <summary>
        /// Lacks the Ignore settings, so a null promotional price is written as null rather than
        /// omitted.
        /// </summary>
        [JsonProperty(PropertyName = "promocional")]
        public decimal? ValorPromocional { get; set; }
    }
}
