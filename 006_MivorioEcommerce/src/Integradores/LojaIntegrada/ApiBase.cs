/*
 * Sends Loja Integrada API calls for derived integrators. Each subclass supplies, per ServicosApi
 * value, the HTTP method, a URL path built from the request data and a not-found message.
 * RealizarRequisicaoRest builds the URL with both keys and any query parameters, then sends the
 * request. It deserializes success bodies into the caller's type, retries after a pause on 429,
 * and turns every other response into ExcecaoEcommerce. Subclasses pass both keys to the
 * constructor before any request is made.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada
{
    public abstract class ApiBase
    {
        /// <summary>
        /// Read from application settings on every access, with the built-in address used when the
        /// setting is absent.
        /// </summary>
        private static string UrlBase => System.Configuration.ConfigurationManager.AppSettings["UrlApiLojaIntegrada"] ?? "https://api.awsli.com.br/v1";

        protected string _chaveApi;
        protected string _chaveAplicacao;

        /// <summary>
        /// Needs an entry for each service passed to RealizarRequisicaoRest, because it is indexed
        /// directly and also decides whether a body is sent.
        /// </summary>
        protected abstract Dictionary<ServicosApi, Method> RetornarMetodoRequisicao { get; }

        protected ApiBase(string chaveApi, string chaveAplicacao)
        {
            _chaveApi = chaveApi;
            _chaveAplicacao = chaveAplicacao;
        }

        protected abstract Dictionary<ServicosApi, string> RetornarUrlRequisicao(dynamic dados = null);

        protected abstract string RetornarMensagemNotFound(ServicosApi tipoServico, dynamic dados = null);

        /// <summary>
        /// dados feeds the subclass URL and the not-found message, and it becomes the JSON body
        /// unless it is an int or the method is GET. Parameters are appended unencoded as key=value
        /// pairs.
        /// </summary>
        protected TRetorno RealizarRequisicaoRest<TRetorno>(ServicosApi servico, List<Tuple<string, string>> parametros = null, dynamic dados = null)
        {
            var clientServer = new RestClient(UrlBase);

            var urlRequisicao = new System.Text.StringBuilder();
            // The URL map is rebuilt from dados on every call and indexed by servico, so a service
            // with no entry throws KeyNotFoundException.
            urlRequisicao.Append(string.Format("/{0}", RetornarUrlRequisicao(dados)[servico]));
            urlRequisicao.Append($"?chave_aplicacao={_chaveAplicacao}&chave_api={_chaveApi}");
            // For example, parameters (limit,20) and (offset,40) append "&limit=20&offset=40".
            urlRequisicao.Append(parametros == null ? "" : $"&{string.Join("&", parametros?.Select(x => $"{x.Item1}={x.Item2}"))}");

            var metodoRequest = new RestRequest(urlRequisicao.ToString(), RetornarMetodoRequisicao[servico]);
            metodoRequest.AddHeader("Content-type", "application/json");
            // An int in dados only feeds the URL builder and the not-found message, so it is not
            // sent as a JSON body; nor is anything on a GET, which RestSharp 106.10+ refuses.
            if (dados != null && !(dados is int) && RetornarMetodoRequisicao[servico] != Method.GET)
                metodoRequest.AddParameter("application/json", JsonConvert.SerializeObject(dados), ParameterType.RequestBody);

            var response = clientServer.Execute(metodoRequest);

            // Only 200, 201 and 202 count as success.
            if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created || response.StatusCode == System.Net.HttpStatusCode.Accepted)
                return JsonConvert.DeserializeObject<TRetorno>(response.Content);
            else if (response.StatusCode == (System.Net.HttpStatusCode)429)
            {
                // Waits 20 seconds and retries with identical arguments, with no limit on
                // attempts.
                System.Threading.Thread.Sleep(20000);
                return RealizarRequisicaoRest<TRetorno>(servico, parametros, dados);
            }
            else if (response.Content.Contains("Sorry, this request could not be processed. Please try again later"))
                throw new ExcecaoEcommerce(Erro.ErroInternoApiOuDadosErrados, "Erro interno ecommerce, dados errados e/ou codigo inválido!");
            else if (response.StatusCode == System.Net.HttpStatusCode.NotFound && RetornarMensagemNotFound(servico, dados) != null)
                throw new ExcecaoEcommerce(Erro.NaoEncontrado, RetornarMensagemNotFound(servico, dados));
            else
            {
                var erroSaida = JsonConvert.DeserializeObject<Excecoes.ErroLojaIntegrada>(response.Content);
                // The status description is used only when all three error fields are null; an
                // empty body deserializes to null, which leaves just the status description.
                string mensagem = (erroSaida?.Mensagem ?? erroSaida?.MensagemErro?.ToString() ?? erroSaida?.Erro?.ToString()) != null ? "" : response.StatusDescription;
                // Joins the cleaned Mensagem (or the fallback), MensagemErro and Erro; null parts
                // add nothing.
                throw new ExcecaoEcommerce(Erro.OutraExcecao, string.Concat(TratarMensagemErro(erroSaida?.Mensagem) ?? mensagem, TratarMensagemErro(erroSaida?.MensagemErro?.ToString()), TratarMensagemErro(erroSaida?.Erro?.ToString())));
            }
        }

        /// <summary>
        /// Strips line breaks, braces, brackets, quotes and pairs of spaces so JSON-shaped error
        /// text reads as plain text; null stays null.
        /// </summary>
        private string TratarMensagemErro(string mensagem) => mensagem?.Replace("\n", "").Replace("\r", "").Replace("{", "").Replace("]", "").Replace("}", "").Replace("\"", "").Replace("[", "").Replace("  ", "");

        /// <summary>
        /// Maps the four comparison filter kinds to suffixes. A new dictionary is built on each
        /// call, and any other TipoFiltro has no entry, so indexing it throws.
        /// </summary>
        protected Dictionary<Mivorio.Ecommerce.Enumeradores.TipoFiltro, string> RetornarSufixoFiltroPesquisa() => new Dictionary<Mivorio.Ecommerce.Enumeradores.TipoFiltro, string>
        {
            { Mivorio.Ecommerce.Enumeradores.TipoFiltro.MaiorQue, "__gt" },
            { Mivorio.Ecommerce.Enumeradores.TipoFiltro.MaiorQueOuIgual, "__gte" },
            { Mivorio.Ecommerce.Enumeradores.TipoFiltro.MenorQue, "__lt" },
            { Mivorio.Ecommerce.Enumeradores.TipoFiltro.MenorQueOuIgual, "__lte" },
        };
    }


}
