using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using Mivorio.Movidesk.Entidades;
using Mivorio.Movidesk.Response;
using Newtonsoft.Json;

namespace Mivorio.Movidesk
{
    /// <summary>
    /// Client of the helpdesk's people API (persons). The address comes from the setting
    /// "UrlApiMovidesk"; the token goes in the query string. idMivorio is the company's own person
    /// at the helpdesk, whose organisation new people join.
    /// </summary>
    public class ApiMovidesk
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiMovidesk"];
        private readonly string _idMivorio;
        private readonly string _token;

        public ApiMovidesk(string idMivorio, string token)
        {
            _idMivorio = idMivorio;
            _token = token;
        }

        public Pessoa BuscarPessoaPorId(string id)
            => Enviar<Pessoa>(HttpMethod.Get, "persons", "&id=" + Uri.EscapeDataString(id ?? string.Empty), null);

        /// <summary>
        /// The person whose e-mail is the given one, or null when there is none.
        /// </summary>
        public Pessoa BuscarUsuario(string email)
            => Enviar<List<Pessoa>>(HttpMethod.Get, "persons", "&$filter=" + Uri.EscapeDataString($"Emails/any(e: e/email eq '{(email ?? string.Empty).Replace("'", "''")}')"), null)?.FirstOrDefault();

        /// <summary>
        /// Creates a person with the e-mail as name and e-mail, in the company's organisation and
        /// with the given access profile; returns the new person's id.
        /// </summary>
        public string CadastrarUsuario(string email, string perfilAcesso)
            => Enviar<Pessoa>(HttpMethod.Post, "persons", string.Empty, new Pessoa
            {
                NomeNegocio = email,
                PerfilAcesso = perfilAcesso,
                TipoPessoa = 1,
                TipoPerfil = 2,
                Emails = new List<EmailPessoa> { new EmailPessoa { Email = email, TipoEmail = "Profissional", Padrao = true } },
                Relacionamentos = string.IsNullOrEmpty(_idMivorio) ? null : new List<RelacionamentoPessoa> { new RelacionamentoPessoa { Id = _idMivorio } }
            })?.Id;

        /// <summary>
        /// Replaces the person's e-mail; true when the helpdesk accepted the change.
        /// </summary>
        public bool AlterarPessoa(string id, string email)
        {
            Enviar<object>(new HttpMethod("PATCH"), "persons", "&id=" + Uri.EscapeDataString(id ?? string.Empty),
                new { Emails = new[] { new EmailPessoa { Email = email, TipoEmail = "Profissional", Padrao = true } } });
            return true;
        }

        /// <summary>
        /// A token that signs the person with this e-mail in to the helpdesk site.
        /// </summary>
        public TokenLoginExterno GerarTokenAcessoExterno(string email)
            => Enviar<TokenLoginExterno>(HttpMethod.Get, "persons/loginToken", "&email=" + Uri.EscapeDataString(email ?? string.Empty), null);

        private T Enviar<T>(HttpMethod metodo, string recurso, string consulta, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso + "?token=" + Uri.EscapeDataString(_token ?? string.Empty) + consulta))
            {
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    var conteudo = resposta.Content.ReadAsStringAsync().Result;
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"Movidesk (HTTP {(int)resposta.StatusCode}): {conteudo}");
                    return JsonConvert.DeserializeObject<T>(conteudo);
                }
            }
        }
    }
}

namespace Mivorio.Movidesk.Entidades
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class Pessoa
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("businessName")]
        public string NomeNegocio { get; set; }

        [JsonProperty("accessProfile")]
        public string PerfilAcesso { get; set; }

        [JsonProperty("personType")]
        public int? TipoPessoa { get; set; }

        [JsonProperty("profileType")]
        public int? TipoPerfil { get; set; }

        [JsonProperty("emails")]
        public List<EmailPessoa> Emails { get; set; }

        [JsonProperty("relationships")]
        public List<RelacionamentoPessoa> Relacionamentos { get; set; }
    }

    public class EmailPessoa
    {
        [JsonProperty("emailType")]
        public string TipoEmail { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("isDefault")]
        public bool Padrao { get; set; }
    }

    public class RelacionamentoPessoa
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}

namespace Mivorio.Movidesk.Response
{
    using Newtonsoft.Json;

    public class TokenLoginExterno
    {
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
