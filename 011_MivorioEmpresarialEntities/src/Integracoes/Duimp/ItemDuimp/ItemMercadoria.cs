/*
 * Merchandise data of an import declaration item as read from JSON. Quantities, weight and unit
 * value stay strings, so the source text is kept as sent and any parsing happens where they are
 * used.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class ItemMercadoria
    {
        [JsonProperty("tipoAplicacao")]
        public IndicadorCompradorVendedor TipoAplicacao { get; set; }

        [JsonProperty("condicao")]
        public string Condicao { get; set; }

        [JsonProperty("unidadeComercial")]
        public string UnidadeComercial { get; set; }

        [JsonProperty("quantidadeComercial")]
        public string QuantidadeComercial { get; set; }

        [JsonProperty("quantidadeMedidaEstatistica")]
        public string QuantidadeMedidaEstatistica { get; set; }

        [JsonProperty("pesoLiquido")]
        public string PesoLiquido { get; set; }

        [JsonProperty("moedaNegociada")]
        public IndicadorCompradorVendedor MoedaNegociada { get; set; }

        [JsonProperty("valorUnitarioMoedaNegociada")]
        public string ValorUnitarioMoedaNegociada { get; set; }

        /// <summary>
        /// Typed as object. A JSON string arrives as a string, an object or array as a JObject or
        /// JArray, and null as null.
        /// </summary>
        [JsonProperty("descricao")]
        public object Descricao { get; set; }
    }
}
