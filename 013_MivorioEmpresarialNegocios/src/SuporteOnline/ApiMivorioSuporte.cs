using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Mivorio.SuporteOnline.Entidades;
using Mivorio.SuporteOnline.Entidades.Enumeradores;
using Newtonsoft.Json;

namespace Mivorio.SuporteOnline
{
    /// <summary>
    /// Cliente da API de suporte on-line da Mivorio. O endereço vem da configuração
    /// "UrlApiMivorioSuporte".
    /// </summary>
    public class ApiMivorioSuporte
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiMivorioSuporte"];

        /// <summary>
        /// Entra com o id da instalação e devolve o token de acesso e a sua validade.
        /// </summary>
        public LoginApi ObterTokenAutenticacao(string mivorioId)
            => Enviar<LoginApi>("autenticacao", null, new { MivorioId = mivorioId });

        /// <summary>
        /// Busca o usuário pelo e-mail, registrando-o quando ainda não existe, com o tipo de
        /// atendimento a que tem direito.
        /// </summary>
        public RetornoApi<Pessoa> ObterRegistrarUsuarioTecnologia(string nome, string email, string token)
            => Enviar<RetornoApi<Pessoa>>("usuarios", token, new { Nome = nome, Email = email });

        private T Enviar<T>(string recurso, string token, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(HttpMethod.Post, _urlBase.TrimEnd('/') + "/" + recurso))
            {
                if (token != null)
                    requisicao.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    return JsonConvert.DeserializeObject<T>(resposta.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }
}

namespace Mivorio.SuporteOnline.Entidades
{
    public class RetornoApi<T>
    {
        public bool Success { get; set; }

        public List<string> Mensagens { get; set; } = new List<string>();

        public T Data { get; set; }
    }

    public class Autenticacao
    {
        public string TokenAcesso { get; set; }

        public string ExpiraEm { get; set; }
    }

    public class LoginApi : RetornoApi<Autenticacao>
    {
    }

    public class Pessoa
    {
        public string Nome { get; set; }

        public string Email { get; set; }

        public TipoAcesso CodigoTipoAtendimento { get; set; }

        public string Url { get; set; }
    }
}

namespace Mivorio.SuporteOnline.Entidades.Enumeradores
{
    /// <summary>
    /// O atendimento a que o usuário tem direito.
    /// </summary>
    public enum TipoAcesso
    {
        SemAcesso = 0,
        SuporteEEstudoDoCaso = 1,
        SuporteTecnicoNaoEmergencial = 2,
        SuporteTecnicoEmergencial = 3
    }
}
