/*
 * Json.NET mapping for a trade item's extra classifications: one object wraps a sequence of
 * entries, and each entry pairs a code value with the code of its classification system.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    public class TradeItemClassificationDto
    {
        /// <summary>
        /// The attribute binds this property to the camelCase JSON key, so renaming the C# property
        /// leaves the JSON form unchanged.
        /// </summary>
        [JsonProperty("additionalTradeItemClassifications")]
        public IEnumerable<AdditionalTradeItemClassificationDto> AdditionalTradeItemClassifications { get; set; }
    }

    public class AdditionalTradeItemClassificationDto
    {
        [JsonProperty("additionalTradeItemClassificationCodeValue")]
        public string AdditionalTradeItemClassificationCodeValue { get; set; }

        [JsonProperty("additionalTradeItemClassificationSystemCode")]
        public string AdditionalTradeItemClassificationSystemCode { get; set; }
    }
}
