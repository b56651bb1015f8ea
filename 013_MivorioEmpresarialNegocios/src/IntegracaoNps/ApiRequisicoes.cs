/*
 * Calls the NPS survey API. A GET lists the forms open for a product and installation, and a POST
 * asks for the address where a user answers a form. Both go through Enviar, which deserializes the
 * reply into the Retorno envelope.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.IntegracaoNps.Entidades;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoNps.Api
{
    /// <summary>
    /// Cliente da API das pesquisas de satisfação (NPS) da Mivorio.
    /// </summary>
    public class ApiRequisicoes
    {
        private readonly string _urlBase;

        public ApiRequisicoes(string url)
        {
            _urlBase = url.TrimEnd('/');
        }

        /// <summary>
        /// Os formulários abertos para o produto e a instalação.
        /// </summary>
        public Retorno<List<FormularioRetorno>> BuscarFormularioDisponiveis(int codigoProduto, string idMivorio)
            => Enviar<Retorno<List<FormularioRetorno>>>(HttpMethod.Get, $"formularios/disponiveis?codigoProduto={codigoProduto}&idMivorio={Uri.EscapeDataString(idMivorio ?? string.Empty)}", null);

        /// <summary>
        /// O endereço em que o usuário responde ao formulário.
        /// </summary>
        public Retorno<string> BuscarUrlFormulario(FormularioEnvio formularioEnvio)
            => Enviar<Retorno<string>>(HttpMethod.Post, "formularios/url", formularioEnvio);

        /// <summary>
        /// Attaches a JSON body only when corpo is non-null, as in the GET, which sends none. The
        /// reply is deserialized without checking the HTTP status, so an empty body yields null.
        /// </summary>
        private T Enviar<T>(HttpMethod metodo, string recurso, object corpo)
        {
            using (var cliente = new HttpClient())
            using (var requisicao = new HttpRequestMessage(metodo, _urlBase + "/" + recurso))
            {
                if (corpo != null)
                    requisicao.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
                using (var resposta = cliente.SendAsync(requisicao).Result)
                {
                    return JsonConvert.DeserializeObject<T>(resposta.Content.ReadAsStringAsync().Result);
                }
            }
        }
    }

    /// <summary>
    /// Erro devolvido pela API.
    /// </summary>
    public class ApiExcecao : Exception
    {
        public ApiExcecao(string mensagem) : base(mensagem)
        {
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoNps.Entidades
{
    public class Retorno<T>
    {
        public bool Sucesso { get; set; }

        /// <summary>
        /// Starts empty, so a reply without Mensagens still gives a list.
        /// </summary>
        public List<string> Mensagens { get; set; } = new List<string>();

        public T Data { get; set; }
    }

    public class FormularioRetorno
    {
        public int Codigo { get; set; }

        public string Titulo { get; set; }

        public string TokenInicial { get; set; }

        /// <summary>
        /// Dates stay as text; nothing here parses them.
        /// </summary>
        public string DataInicial { get; set; }

        public string DataFinal { get; set; }
    }

    public class FormularioEnvio
    {
        public string Email { get; set; }

        public string TokenInicial { get; set; }
    }
}
