/*
 * Maps one usage-indication result from the SIGA API: agrochemical, crop and pest ids, area and
 * quantity unit ids, registration, and a minimum and maximum dose.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaConsultaIndicacaoUsoRetornoDto
    {
        [JsonProperty("idAgrotoxico")]
        public long IdAgrotoxico { get; set; }

        [JsonProperty("idCultura")]
        public long IdCultura { get; set; }

        [JsonProperty("idPraga")]
        public long IdPraga { get; set; }

        [JsonProperty("idUnidadeArea")]
        public long IdUnidadeArea { get; set; }

        [JsonProperty("idUnidadeQuantidade")]
        public long IdUnidadeQuantidade { get; set; }

        /// <summary>
        /// Non-nullable, so a dose absent from the JSON deserializes as 0.
        /// </summary>
        [JsonProperty("doseMinima")]
        public decimal DoseMinima { get; set; }

        [JsonProperty("doseMaxima")]
        public decimal DoseMaxima { get; set; }

        [JsonProperty("registroMapaIbama")]
        public string IdRegistroMapaIbama { get; set; }
    }
}
