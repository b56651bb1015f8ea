/*
 * Maps an item's sale condition: valuation method, incoterm, amounts, freight, insurance, and
 * additions or deductions.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class CondicaoVenda
    {
        [JsonProperty("metodoValoracao")]
        public IndicadorCompradorVendedor MetodoValoracao { get; set; }

        [JsonProperty("incoterm")]
        public Incoterm Incoterm { get; set; }

        /// <summary>
        /// Both amounts arrive as strings, so they must be parsed before any arithmetic.
        /// </summary>
        [JsonProperty("valorBRL")]
        public string ValorBrl { get; set; }

        [JsonProperty("valorMoedaNegociada")]
        public string ValorMoedaNegociada { get; set; }

        /// <summary>
        /// Inside this namespace Frete resolves to ItemDuimp.Frete, which holds only a valorBRL
        /// string, not to the outer Frete with a currency code. Insurance uses the same shape.
        /// </summary>
        [JsonProperty("frete")]
        public Frete Frete { get; set; }

        [JsonProperty("seguro")]
        public Frete Seguro { get; set; }

        [JsonProperty("acrescimosDeducoes")]
        public object[] AcrescimosDeducoes { get; set; }
    }
}
