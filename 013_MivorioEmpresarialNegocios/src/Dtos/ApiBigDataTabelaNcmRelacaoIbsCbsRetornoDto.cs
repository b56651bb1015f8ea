/*
 * Maps one JSON row linking an NCM code to an IBS/CBS tax classification, with CST, version and
 * optional end date.
 */
using Newtonsoft.Json;
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto
    {
        [JsonProperty("APARTIRDAVERSAO")]
        public string ApartirDaVersao { get; set; }

        [JsonProperty("CODIGONCM")]
        public string CodigoNcm { get; set; }

        [JsonProperty("CST")]
        public string Cst { get; set; }

        [JsonProperty("CODIGOCLASSTRIB")]
        public string CodigoClassificacaoTributaria { get; set; }

        [JsonProperty("DATAFIM")]
        public DateTime? DataFim { get; set; }

        /// <summary>
        /// Private but still filled by Newtonsoft through JsonProperty; only the value 1 makes
        /// IsRegraProduto true, so 0, 2 or an absent field all read false, and Padrao works the
        /// same way.
        /// </summary>
        [JsonProperty("REGRAPORPRODUTO")]
        private int RegraProduto { get; set; }

        [JsonIgnore]
        public bool IsRegraProduto => RegraProduto == 1;

        [JsonProperty("PADRAO")]
        private int Padrao { get; set; }

        [JsonIgnore]
        public bool IsPadrao => Padrao == 1;
    }
}
