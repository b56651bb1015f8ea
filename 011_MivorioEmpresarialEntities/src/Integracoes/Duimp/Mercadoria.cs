/*
 * Totals of goods at the place of shipment, in BRL and in USD.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Mercadoria
    {
        /// <summary>
        /// Non-nullable double: a missing key leaves zero, while a JSON null fails the conversion.
        /// </summary>
        [JsonProperty("valorTotalLocalEmbarqueBRL")]
        public double ValorTotalLocalEmbarqueBrl { get; set; }

        [JsonProperty("valorTotalLocalEmbarqueUSD")]
        public double ValorTotalLocalEmbarqueUsd { get; set; }
    }
}
