/*
 * Carries a JSON login reply; Newtonsoft.Json fills the flag, message, token and expiry from the
 * keys named in the attributes.
 */
using Newtonsoft.Json;
using System;

namespace Mivorio.Empresarial.Negocios.CentralCertificados.Respostas
{
    public class LoginResponse
    {
        /// <summary>
        /// Nullable, so a JSON null or absent "dataExpiracao" gives null rather than a date.
        /// </summary>
        [JsonProperty("dataExpiracao")]
        public DateTime? DataExpiracao { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }

        [JsonProperty("sucesso")]
        public bool Sucesso { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
