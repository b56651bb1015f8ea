using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    /// <summary>
    /// DTO responsável por representar a classe abstrata de token da API SIGA
    /// </summary>
    public abstract class AbstractTokenApiDto
    {
        /// <summary>
        /// Obtém ou define o token de acesso.
        /// </summary>
        [JsonProperty("access_token")]
        public string TokenAcesso { get; set; }

        /// <summary>
        /// Obtém ou define o token type.
        /// </summary>
        [JsonProperty("token_type")]
        public string TipoToken { get; set; }

        /// <summary>
        /// Obtém ou define o tempo de expiração do token.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiraEm { get; set; }
    }
}
