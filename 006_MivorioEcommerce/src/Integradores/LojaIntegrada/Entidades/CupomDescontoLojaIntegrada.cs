/*
 * Holds a discount coupon as JSON: its code under "codigo" and its decimal amount under "valor".
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class CupomDescontoLojaIntegrada
    {
        [JsonProperty(PropertyName = "codigo")]
        public string Codigo { get; set; }

        [JsonProperty(PropertyName = "valor")]
        public decimal Valor { get; set; }
    }
}
