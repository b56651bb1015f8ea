/*
 * Newtonsoft.Json shape of a full order as read from or written to the integrator's API. Scalar
 * fields bind straight to snake_case keys. Nested objects and lists also carry MapeamentoGet and
 * MapeamentoSet attributes. In each pair, the Get attribute names a general ecommerce type and the
 * Set attribute names this integrator's counterpart. Objeto marks a single nested object and Lista
 * marks a list.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class PedidoLojaIntegrada
    {
        /// <summary>
        /// Here cliente is a nested object, whereas the lighter search-result shape binds the same
        /// key to a plain string.
        /// </summary>
        [JsonProperty(PropertyName = "cliente")]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(Cliente))]
        [MapeamentoSet(TipoMapeamento.Objeto, typeof(ClienteLojaIntegrada))]
        public ClienteLojaIntegrada Cliente { get; set; }

        [JsonProperty(PropertyName = "cupom_desconto")]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(CupomDesconto))]
        [MapeamentoSet(TipoMapeamento.Objeto, typeof(CupomDescontoLojaIntegrada))]
        public CupomDescontoLojaIntegrada CupomDesconto { get; set; }

        [JsonProperty(PropertyName = "utm_campaign")]
        public string CampanhaUTM { get; set; }

        /// <summary>
        /// A non-nullable DateTime. A missing key leaves DateTime.MinValue, while a JSON null makes
        /// Newtonsoft throw a JsonSerializationException.
        /// </summary>
        [JsonProperty(PropertyName = "data_criacao")]
        public DateTime DataCriacao { get; set; }

        /// <summary>
        /// Nullable, so an order without an expiry date reads as null.
        /// </summary>
        [JsonProperty(PropertyName = "data_expiracao")]
        public DateTime? DataExpiracao { get; set; }

        [JsonProperty(PropertyName = "data_modificacao")]
        public DateTime DataModificacao { get; set; }

        [JsonProperty(PropertyName = "endereco_entrega")]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(EnderecoEntrega))]
        [MapeamentoSet(TipoMapeamento.Objeto, typeof(EnderecoEntregaLojaIntegrada))]
        public EnderecoEntregaLojaIntegrada EnderecoEntrega { get; set; }

        /// <summary>
        /// List mappings name List&lt;T&gt; on both sides, so the element types are the ones
        /// converted: Envio and EnvioLojaIntegrada.
        /// </summary>
        [JsonProperty(PropertyName = "envios")]
        [MapeamentoGet(TipoMapeamento.Lista, typeof(List<Envio>))]
        [MapeamentoSet(TipoMapeamento.Lista, typeof(List<EnvioLojaIntegrada>))]
        public List<EnvioLojaIntegrada> Envios { get; set; }

        [JsonProperty(PropertyName = "itens")]
        [MapeamentoGet(TipoMapeamento.Lista, typeof(List<ItemPedido>))]
        [MapeamentoSet(TipoMapeamento.Lista, typeof(List<ItemPedidoLojaIntegrada>))]
        public List<ItemPedidoLojaIntegrada> Itens { get; set; }

        [JsonProperty(PropertyName = "numero")]
        public int Numero { get; set; }

        /// <summary>
        /// Singular name over the plural pagamentos key. It holds every payment of the order, each
        /// mapped between Pagamento and PagamentoLojaIntegrada.
        /// </summary>
        [JsonProperty(PropertyName = "pagamentos")]
        [MapeamentoGet(TipoMapeamento.Lista, typeof(List<Pagamento>))]
        [MapeamentoSet(TipoMapeamento.Lista, typeof(List<PagamentoLojaIntegrada>))]
        public List<PagamentoLojaIntegrada> Pagamento { get; set; }

        [JsonProperty(PropertyName = "peso_real")]
        public decimal ValorPesoReal { get; set; }

        /// <summary>
        /// resource_uri is bound to Caminho here and in the other integrator shapes.
        /// </summary>
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        /// <summary>
        /// Mapped as a single object between SituacaoPedido and SituacaoPedidoLojaIntegrada.
        /// </summary>
        [JsonProperty(PropertyName = "situacao")]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(SituacaoPedido))]
        [MapeamentoSet(TipoMapeamento.Objeto, typeof(SituacaoPedidoLojaIntegrada))]
        public SituacaoPedidoLojaIntegrada Situacao { get; set; }

        /// <summary>
        /// Money fields are decimal, so values such as 19.90 keep their exact cents.
        /// </summary>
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
