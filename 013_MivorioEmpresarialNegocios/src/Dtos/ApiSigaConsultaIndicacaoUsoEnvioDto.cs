/*
 * Request body for querying usage indications by crop, pest and registration number, with JSON
 * keys taken from the attributes.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaConsultaIndicacaoUsoEnvioDto
    {
        [JsonProperty("idCultura")]
        public long? IdCultura { get; set; }

        [JsonProperty("idPraga")]
        public long? IdPraga { get; set; }

        [JsonProperty("registroMapaIbama")]
        public string IdRegistroMapaIbama { get; set; }

        public ApiSigaConsultaIndicacaoUsoEnvioDto()
        {

        }

        /// <summary>
        /// Sets only the registration number; crop and pest stay null.
        /// </summary>
        public ApiSigaConsultaIndicacaoUsoEnvioDto(string idRegistroMapaIbama)
        {
            IdRegistroMapaIbama = idRegistroMapaIbama;
        }
    }
}
