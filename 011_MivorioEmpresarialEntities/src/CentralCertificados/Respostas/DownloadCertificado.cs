/*
 * Holds the JSON reply to a certificate query, read through Newtonsoft.Json: a success flag, the
 * messages, and dados carrying the arquivo string and its senha.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.CentralCertificados.Respostas
{
    public class CertificadoConsultaDados
    {
        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }
        [JsonProperty("senha")]
        public string Senha { get; set; }
    }

    public class CertificadoConsultaResponse
    {
        [JsonProperty("dados")]
        public CertificadoConsultaDados Dados { get; set; }
        [JsonProperty("sucesso")]
        public bool Sucesso { get; set; }
        /// <summary>
        /// Starts empty, so a reply without this key leaves an empty list rather than null.
        /// </summary>
        [JsonProperty("mensagens")]
        public List<string> Mensagens { get; set; } = new List<string>();
    }


}
