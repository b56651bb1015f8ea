/*
 * One error entry. The JSON key "message" fills Mensagem.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.Agco
{
    public class Erros
    {
        [JsonProperty("message")]
        public string Mensagem { get; set; }
    }
}
