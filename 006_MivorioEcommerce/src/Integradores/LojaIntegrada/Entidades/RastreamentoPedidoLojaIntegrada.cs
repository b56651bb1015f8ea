/*
 * Newtonsoft.Json shape of one tracking record for an order, with the object code, deadline, value
 * and timestamps bound to snake_case keys.
 */
using Newtonsoft.Json;
using System;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class RastreamentoPedidoLojaIntegrada
    {
        [JsonProperty(PropertyName = "id")]
        public int Codigo { get; set; }

        [JsonProperty(PropertyName = "data_criacao")]
        public DateTime DataCriacao { get; set; }

        [JsonProperty(PropertyName = "data_modificacao")]
        public DateTime DataModificacao { get; set; }

        [JsonProperty(PropertyName = "objeto")]
        public string Objeto { get; set; }

        /// <summary>
        /// A non-nullable int, so a missing prazo reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "prazo")]
        public int Prazo { get; set; }

        [JsonProperty(PropertyName = "valor")]
        public decimal Valor { get; set; }
    }
}
