/*
 * Calculation record of one tax on an import item: legal basis code, base and rate values, and
 * percentages. Only the base, rate and normal amount are double?, which accept a number or null.
 * The rest are object and keep whatever JSON form arrives.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    public class MemoriaCalculo
    {
        /// <summary>
        /// A long, so a missing key yields 0 and a JSON null throws.
        /// </summary>
        [JsonProperty("codigoFundamentoLegalNormal")]
        public long CodigoFundamentoLegalNormal { get; set; }

        [JsonProperty("baseCalculoBRL")]
        public double? BaseCalculoBrl { get; set; }

        /// <summary>
        /// The object-typed fields hold a boxed number, a string, a JToken or null. Callers must
        /// check the runtime type before converting.
        /// </summary>
        [JsonProperty("baseCalculoEspecificaBRL")]
        public object BaseCalculoEspecificaBrl { get; set; }

        [JsonProperty("baseCalculoReduzidaBRL")]
        public object BaseCalculoReduzidaBrl { get; set; }

        [JsonProperty("percentualReducaoBaseCalculo")]
        public object PercentualReducaoBaseCalculo { get; set; }

        [JsonProperty("tipoAliquota")]
        public string TipoAliquota { get; set; }

        [JsonProperty("percentualReducaoAliquotaReduzida")]
        public object PercentualReducaoAliquotaReduzida { get; set; }

        [JsonProperty("valorAliquota")]
        public double? ValorAliquota { get; set; }

        [JsonProperty("valorAliquotaEspecifica")]
        public object ValorAliquotaEspecifica { get; set; }

        [JsonProperty("valorAliquotaReduzida")]
        public object ValorAliquotaReduzida { get; set; }

        [JsonProperty("normal")]
        public double? Normal { get; set; }

        [JsonProperty("tributado")]
        public object Tributado { get; set; }

        [JsonProperty("percentualPagamento")]
        public object PercentualPagamento { get; set; }
    }
}
