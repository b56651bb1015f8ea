/*
 * Request body pairing a decimal balance, written as a JSON number, with the head office code and
 * the nested DfsPk key. Under default settings a null DfsPk is written as JSON null.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Agco
{
    public class Envio
    {
        [JsonProperty("balanceValue")]
        public decimal BalanceValue { get; set; }

        [JsonProperty("dealerHeadOfficeCode")]
        public string DealerHeadOfficeCode { get; set; }

        [JsonProperty("dfsPk")]
        public DfsPk DfsPk { get; set; }
    }
}
