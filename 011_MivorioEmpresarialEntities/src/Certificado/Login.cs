/*
 * Holds a JSON login response: an access token and its expiry, both as strings.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Certificado
{
    public class Login
    {
        [JsonProperty("acessToken")]
        public string AcessToken { get; set; }

        [JsonProperty("expiresIn")]
        public string ExpiresIn { get; set; }
    }
}
