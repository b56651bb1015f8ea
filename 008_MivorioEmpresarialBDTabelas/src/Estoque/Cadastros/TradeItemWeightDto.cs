/*
 * Json.NET mapping for a trade item's weight, nesting a gross-weight object that holds only its
 * measurement unit code.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    public class TradeItemWeightDto
    {
        [JsonProperty("grossWeight")]
        public GrossWeightDto GrossWeight { get; set; }
    }

    public class GrossWeightDto
    {
        [JsonProperty("measurementUnitCode")]
        public string MeasurementUnitCode { get; set; }
    }
}
