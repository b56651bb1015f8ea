/*
 * Response read by Newtonsoft.Json: protocol, period, head office and branch codes, total, data,
 * links and an error list. A key missing from the JSON leaves its property null. DealerBranchCodes
 * and Erros therefore need a null check before iterating.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Integracoes.Agco
{
    public class Retorno
    {

        [JsonProperty("protocol")]
        public string Protocol { get; set; }

        [JsonProperty("periodMonth")]
        public string PeriodMonth { get; set; }

        [JsonProperty("periodYear")]
        public string PeriodYear { get; set; }

        [JsonProperty("dealerHeadOfficeCode")]
        public string DealerHeadOfficeCode { get; set; }

        [JsonProperty("dealerBranchCodes")]
        public List<string> DealerBranchCodes { get; set; }

        /// <summary>
        /// totalValue, data and links are read as strings. A JSON number there becomes its text,
        /// but an object or array makes deserialization throw.
        /// </summary>
        [JsonProperty("totalValue")]
        public string TotalValue { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("links")]
        public string Links { get; set; }

        [JsonProperty("errors")]
        public List<Erros> Erros { get; set; }
    }
}
