/*
 * Carries a JSON reply; Newtonsoft.Json maps its "arquivo" and "senha" keys onto the two string
 * properties below.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.CentralCertificados.Respostas
{
    public class CertificadoConsultaResponse
    {
        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }


        [JsonProperty("senha")]
        public string Senha { get; set; }

    }
}
