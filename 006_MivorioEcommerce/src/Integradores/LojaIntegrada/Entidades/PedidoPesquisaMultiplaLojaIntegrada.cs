/*
 * Newtonsoft.Json shape of one order as it appears in a multi-result search. It shares most keys
 * with PedidoLojaIntegrada but has no mapping attributes and no item, payment, shipment or address
 * collections. It also adds id_externo.
 */
using Newtonsoft.Json;
using System;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class PedidoPesquisaMultiplaLojaIntegrada
    {
        [JsonProperty(PropertyName = "utm_campaign")]
        public string CampanhaUTM { get; set; }

        /// <summary>
        /// Bound as a string. The same cliente key is a nested object in the full order shape.
        /// </summary>
        [JsonProperty(PropertyName = "cliente")]
        public string CodigoCliente { get; set; }

        /// <summary>
        /// Nullable, so orders without id_externo read as null.
        /// </summary>
        [JsonProperty(PropertyName = "id_externo")]
        public int? CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "data_criacao")]
        public DateTime DataCriacao { get; set; }

        [JsonProperty(PropertyName = "data_expiracao")]
        public DateTime? DataExpiracao { get; set; }

        [JsonProperty(PropertyName = "data_modificacao")]
        public DateTime DataModificacao { get; set; }

        [JsonProperty(PropertyName = "numero")]
        public int Numero { get; set; }

        [JsonProperty(PropertyName = "peso_real")]
        public decimal Peso { get; set; }

        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        /// <summary>
        /// Deserialized straight into SituacaoPedidoLojaIntegrada, with no mapping attributes.
        /// </summary>
        [JsonProperty(PropertyName = "situacao")]
        public SituacaoPedidoLojaIntegrada SituacaoPedido { get; set; }

        [JsonProperty(PropertyName = "valor_desconto")]
        public decimal ValorDesconto { get; set; }

        [JsonProperty(PropertyName = "valor_envio")]
        public decimal ValorEnvio { get; set; }

        [JsonProperty(PropertyName = "valor_subtotal")]
        public decimal ValorSubTotal { get; set; }

        [JsonProperty(PropertyName = "valor_total")]
        public decimal ValorTotal { get; set; }
    }
}
