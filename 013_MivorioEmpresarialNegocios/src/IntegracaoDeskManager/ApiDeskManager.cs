/*
 * Calls the DeskManager API by POSTing JSON to resources under the configured base address and
 * returns each response body as text. ObterToken comes first: it authenticates with the operator
 * key as the Authorization header and the environment key in the body. Every other call then
 * passes the token it returns as that header. Creating and deactivating a user both go to the
 * Usuarios resource.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Usuario;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Mivorio.Empresarial.IntegracaoDeskManager.Api
{
    /// <summary>
    /// Cliente da API do DeskManager (central de atendimento). O endereço vem da configuração
    /// "UrlApiDeskManager"; as respostas voltam como texto, que o chamador interpreta.
    /// </summary>
    public class ApiDeskManager
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiDeskManager"];
        private readonly string _chaveAmbiente;
        private readonly string _chaveOperador;

        public ApiDeskManager(string chaveAmbiente, string chaveOperador)
        {
            _chaveAmbiente = chaveAmbiente;
            _chaveOperador = chaveOperador;
        }

        /// <summary>
        /// Autentica com as chaves do ambiente e do operador e devolve o token da sessão.
        /// </summary>
        public string ObterToken()
        {
            var resposta = Enviar("Login/autenticar", null, new { PublicKey = _chaveAmbiente }, _chaveOperador);
            // The reply may be a JSON object or bare text: an object yields its access_token
            // field, otherwise the whole text is the token. Trimming then turns a quoted "abc"
            // into abc, while an object without access_token gives null.
            var token = resposta.TrimStart().StartsWith("{") ? (string)JObject.Parse(resposta)["access_token"] : resposta;
            return token?.Trim('"');
        }

        public string ConsultarCliente(string idMivorio, string token)
            => Enviar("Clientes/lista", token, new { Pesquisa = idMivorio, Ativo = "S", Colunas = new { Chave = "on" } });

        public string ConsultarUsuario(string email, string idMivorio, string token)
            => Enviar("Usuarios/lista", token, new { Pesquisa = email, Filtro = new { Cliente = idMivorio }, Colunas = new { Chave = "on", Email = "on", Ativo = "on" } });

        public string CadastrarUsuario(CadastroUsuario cadastroUsuario, string token)
            => Enviar("Usuarios", token, cadastroUsuario);

        /// <summary>
        /// Null fields are dropped when serializing, so this body carries only Chave, Email and
        /// Ativo "N".
        /// </summary>
        public string InativarUsuario(int codigoDeskManager, string email, string token)
            => Enviar("Usuarios", token, new CadastroUsuario { DadosCadastroUsuario = new DadosCadastroUsuario { Chave = codigoDeskManager, Email = email, Ativo = "N" } });

        public string ObterRotaAtendimento(string email, string token)
            => Enviar("Usuarios/rota", token, new { Email = email });

        /// <summary>
        /// Sends every request as POST. When autorizacao is given, it replaces token in the
        /// Authorization header; ObterToken relies on this before any token exists.
        /// </summary>
        private string Enviar(string recurso, string token, object corpo, string autorizacao = null)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(HttpMethod.Post, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                // The key or token goes in as is, with no scheme prefix added.
                requisicao.Headers.TryAddWithoutValidation("Authorization", autorizacao ?? token);
                // NullValueHandling.Ignore omits unset properties, so optional fields of
                // DadosCadastroUsuario are left out of the JSON rather than sent as null.
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    // The body is returned whatever the HTTP status, so error replies reach the
                    // caller as text to interpret.
                    return resposta.Content.ReadAsStringAsync().Result;
                }
            }
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Usuario
{
    public class CadastroUsuario
    {
        /// <summary>
        /// Serialized under the name TUsuario, which wraps the user's fields in the request body.
        /// </summary>
        [JsonProperty("TUsuario")]
        public DadosCadastroUsuario DadosCadastroUsuario { get; set; }
    }

    public class DadosCadastroUsuario
    {
        /// <summary>
        /// Nullable so a body built without a key leaves the field out, while InativarUsuario sets
        /// it.
        /// </summary>
        public int? Chave { get; set; }

        public string CodCliente { get; set; }

        public string Nome { get; set; }

        public string Sobrenome { get; set; }

        public string Email { get; set; }

        public string Senha { get; set; }

        public string ConfirmaSenha { get; set; }

        public string CodDepartamento { get; set; }

        public string CodLocal { get; set; }

        public string Ativo { get; set; }
    }

    public class UsuarioDeskManager
    {
        public int Chave { get; set; }

        public string Email { get; set; }

        public string Ativo { get; set; }
    }

    public class RetornoConsultaUsuario
    {
        /// <summary>
        /// Binds the list found under the reply's root property; when that property is absent, the
        /// list stays empty.
        /// </summary>
        [JsonProperty("root")]
        public List<UsuarioDeskManager> Usuarios { get; set; } = new List<UsuarioDeskManager>();
    }
}

namespace Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Cliente
{
    public class ClienteDeskManager
    {
        public int Chave { get; set; }
    }

    public class RetornoConsultaCliente
    {
        [JsonProperty("root")]
        public List<ClienteDeskManager> Clientes { get; set; } = new List<ClienteDeskManager>();
    }
}

namespace Mivorio.Empresarial.IntegracaoDeskManager.Entidades.Rota
{
    public class RetornoRotaAtendimento
    {
        public string Url { get; set; }

        public bool UsuarioInativo { get; set; }

        public string Erro { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoDeskManager.Response
{
    public class RetornoConsulta
    {
        public string Erro { get; set; }
    }
}
