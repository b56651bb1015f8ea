/*
 * Key object serialized with Newtonsoft.Json under the camelCase names in its attributes. Period
 * month and year travel as JSON strings, not numbers.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Agco
{
    public class DfsPk
    {
        [JsonProperty("codeDFSPlan")]
        public string CodeDFSPlan { get; set; }

        [JsonProperty("dealerBranchCode")]
        public string DealerBranchCode { get; set; }

        [JsonProperty("periodMonth")]
        public string PeriodMonth { get; set; }

        [JsonProperty("periodYear")]
        public string PeriodYear { get; set; }

        [JsonProperty("sectionCode")]
        public string SectionCode { get; set; }
    }
}
