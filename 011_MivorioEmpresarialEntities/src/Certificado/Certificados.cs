/*
 * Deserializes a digital certificate payload from JSON. Each property is matched to the exact
 * lowercase JSON key in its attribute.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Certificado
{
    public class Certificados
    {
        [JsonProperty("senha")]
        public string Senha { get; set; }

        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }

        [JsonProperty("serial")]
        public string Serial { get; set; }

        /// <summary>
        /// Kept as a string, so the expiry date is not parsed or checked here.
        /// </summary>
        [JsonProperty("dataDeVecimentoCertificadoDigital")]
        public string DataVecimento { get; set; }

        [JsonProperty("inscricaoFederalCertificadoDigital")]
        public string InscricaoFederal { get; set; }
    }
}
