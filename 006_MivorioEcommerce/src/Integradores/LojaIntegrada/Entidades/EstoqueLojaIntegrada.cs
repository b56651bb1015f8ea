/*
 * A stock record for a product, read from and written to JSON. The path and id fields are dropped
 * from outgoing JSON when null or zero, so a record can be sent without an id. The management
 * flag, the quantities and the two situation fields are always written, zeros included.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class EstoqueLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "produto", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CaminhoProduto { get; set; }

        /// <summary>
        /// Nullable and ignored on write when null, so an unset local code produces no "id_externo"
        /// key.
        /// </summary>
        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? Codigo { get; set; }

        /// <summary>
        /// Default handling is ignored, so a CodigoExterno of 0 produces no "id" key in outgoing
        /// JSON.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// Has no JsonProperty, so under default Json.NET settings it travels under its own
        /// property name rather than a snake_case key.
        /// </summary>
        public int CodigoExternoProduto { get; set; }

        [JsonProperty(PropertyName = "gerenciado")]
        public bool Gerenciado { get; set; }

        /// <summary>
        /// Written even when 0, because these fields carry no ignore handling.
        /// </summary>
        [JsonProperty(PropertyName = "quantidade")]
        public int Quantidade { get; set; }

        [JsonProperty(PropertyName = "quantidade_reservada")]
        public int QuantidadeReservada { get; set; }

        [JsonProperty(PropertyName = "quantidade_disponivel")]
        public int QuantidadeDisponivel { get; set; }

        [JsonProperty(PropertyName = "situacao_em_estoque")]
        public int SituacaoEmEstoque { get; set; }

        [JsonProperty(PropertyName = "situacao_sem_estoque")]
        public int SituacaoSemEstoque { get; set; }
    }
}
