/*
 * Models service replies. ResponseReceituario is the raw shape with a nested Data object, and
 * ResponseCidasc flattens it into a code plus a message list, or builds a one-message reply
 * locally.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class ResponseCidasc
    {
        [JsonPropertyAttribute("Codigo")]
        public string Codigo { get; set; }
        [JsonPropertyAttribute("Msg")]
        public List<string> Mensagem { get; set; }

        public ResponseCidasc()
        {
        }
        public ResponseCidasc(string mensagem)
        {
            Mensagem = new List<string>();
            Mensagem.Add(mensagem);
        }
        /// <summary>
        /// Takes the code and messages from the nested Data, not from the outer Codigo. A null
        /// reply or null Data leaves both null, and Mensagem shares the same list instance.
        /// </summary>
        public ResponseCidasc(ResponseReceituario responseReceituario)
        {
            Mensagem = responseReceituario?.Data?.Mensagem;
            Codigo = responseReceituario?.Data?.Codigo;
            // FirstOrDefault() yields null on an empty list; only an exact match of the first
            // message raises UsuarioNaoAutenticado.
            if (Mensagem?.FirstOrDefault() == "Usuário não autenticado.")
                throw new UsuarioNaoAutenticado(Mensagem.First());
        }
    }
    public class Data
    {
        [JsonProperty("IdReceituario")]
        public string Codigo { get; set; }
        [JsonProperty("Msg")]
        public List<string> Mensagem { get; set; }
    }
    public class ResponseReceituario
    {
        [JsonProperty("IdReceituario")]
        public string Codigo { get; set; }
        [JsonProperty("Data")]
        public Data Data { get; set; }
    }
}
