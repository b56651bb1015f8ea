/*
 * Newtonsoft.Json shape of an order status. Every JSON key ignores null and default values on
 * write, so false flags, a 0 id and null strings are left out of the output.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class SituacaoPedidoLojaIntegrada
    {
        [JsonProperty(PropertyName = "aprovado", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool Aprovado { get; set; }

        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "cancelado", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool Cancelado { get; set; }

        /// <summary>
        /// DefaultValueHandling.Ignore means a CodigoExterno of 0 is not sent.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// JsonIgnore keeps this value out of JSON entirely. It exists only on the in-memory
        /// object.
        /// </summary>
        [JsonIgnore]
        public long CodigoPedido { get; set; }

        [JsonProperty(PropertyName = "codigo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoStatus { get; set; }

        /// <summary>
        /// As with every bool here, false is omitted on write, so only true flags appear in the
        /// output.
        /// </summary>
        [JsonProperty(PropertyName = "final", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool Final { get; set; }

        [JsonProperty(PropertyName = "nome", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "notificar_comprador", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool NotificarComprador { get; set; }

        [JsonProperty(PropertyName = "padrao", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool Padrao { get; set; }
    }
}
