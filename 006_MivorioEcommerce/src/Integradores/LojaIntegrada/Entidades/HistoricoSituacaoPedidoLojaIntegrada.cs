/*
 * One entry of an order's status history: who made the change, when, and the statuses before and
 * after, each given as a nested status object.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;
using System;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class HistoricoSituacaoPedidoLojaIntegrada
    {
        /// <summary>
        /// Bound to "alterado_por", while OrigemAlteracao takes "alterado_por_nome".
        /// </summary>
        [JsonProperty(PropertyName = "alterado_por")]
        public string NomeUsuario { get; set; }

        [JsonProperty(PropertyName = "alterado_por_nome")]
        public string OrigemAlteracao { get; set; }

        /// <summary>
        /// Non-nullable, so an entry lacking "data" reads as DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public DateTime DataUltimaAlteracao { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// The order reference arrives as a number under "numero", not as a resource path like the
        /// order-item link.
        /// </summary>
        [JsonProperty(PropertyName = "numero")]
        public int CodigoExternoPedido { get; set; }

        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        /// <summary>
        /// Both status fields carry the same Ignorar tags, pairing SituacaoPedidoLojaIntegrada with
        /// SituacaoPedido.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(SituacaoPedidoLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(SituacaoPedido))]
        [JsonProperty(PropertyName = "situacao")]
        public SituacaoPedidoLojaIntegrada SituacaoAtual { get; set; }

        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(SituacaoPedidoLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(SituacaoPedido))]
        [JsonProperty(PropertyName = "situacao_anterior")]
        public SituacaoPedidoLojaIntegrada SituacaoAnterior { get; set; }
    }
}
