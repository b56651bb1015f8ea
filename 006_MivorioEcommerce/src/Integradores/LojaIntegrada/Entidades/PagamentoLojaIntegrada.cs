/*
 * Newtonsoft.Json shape of one payment inside an order, with each property bound to its snake_case
 * JSON key.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class PagamentoLojaIntegrada
    {
        [JsonProperty(PropertyName = "bandeira")]
        public string Bandeira { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int Codigo { get; set; }

        [JsonProperty(PropertyName = "authorization_code")]
        public string CodigoAutorizacao { get; set; }

        /// <summary>
        /// Nullable, so an absent or null identificador_id leaves null instead of 0.
        /// </summary>
        [JsonProperty(PropertyName = "identificador_id")]
        public int? CodigoIndentificado { get; set; }

        [JsonProperty(PropertyName = "mensagem_gateway")]
        public int? CodigoMensagem { get; set; }

        [JsonProperty(PropertyName = "transacao_id")]
        public string CodigoTransacao { get; set; }

        /// <summary>
        /// The only nested object here, so it is the only property with MapeamentoGet and
        /// MapeamentoSet attributes, naming FormaPagamentoEcommerce and
        /// FormaPagamentoLojaIntegrada.
        /// </summary>
        [JsonProperty(PropertyName = "forma_pagamento")]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(FormaPagamentoEcommerce))]
        [MapeamentoSet(TipoMapeamento.Objeto, typeof(FormaPagamentoLojaIntegrada))]
        public FormaPagamentoLojaIntegrada FormaPagamento { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft binds it under its own member name, Mensagem.
        /// </summary>
        public string Mensagem { get; set; }

        [JsonProperty(PropertyName = "banco")]
        public string PagamentoBanco { get; set; }

        [JsonProperty(PropertyName = "valor")]
        public decimal Valor { get; set; }

        [JsonProperty(PropertyName = "valor_pago")]
        public decimal ValorPago { get; set; }

        [JsonProperty(PropertyName = "pagamento_tipo")]
        public string TipoPagamento { get; set; }
    }
}
