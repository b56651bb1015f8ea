/*
 * Sends GET, POST and DELETE requests through one RestSharp client built from a
 * ConfiguracaoRestClient. Every public call goes through Criar, which builds the request from the
 * settings and the arguments, and then through Executar, which sends it. The generic overloads
 * then pass the response to Ler, which turns its body into T.
 */
using Mivorio.Empresarial.ComunicaoRestSharp.Configuracao;
using Mivorio.Empresarial.ComunicaoRestSharp.Interfaces;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.ComunicaoRestSharp.Implementacoes
{
    /// <summary>
    /// REST client over RestSharp. The body goes as form fields when the content type is
    /// form-urlencoded and the body is a dictionary; otherwise as JSON.
    /// </summary>
    public class MivorioRestClientAsync : IMivorioRestClientAsync
    {
        private const string FormUrlEncoded = "application/x-www-form-urlencoded";

        private readonly ConfiguracaoRestClient _configuracao;
        private readonly RestClient _cliente;

        public MivorioRestClientAsync(ConfiguracaoRestClient configuracao)
        {
            _configuracao = configuracao;
            _cliente = new RestClient(configuracao.UrlBase);

            // The timeout and the certificate are copied here once, so changing them in the
            // settings afterwards has no effect on this client. The cast drops any fraction of a
            // millisecond: 1500.9 ms becomes 1500.
            if (configuracao.Timeout.HasValue)
                _cliente.Timeout = (int)configuracao.Timeout.Value.TotalMilliseconds;

            if (configuracao.CertificadoDigital != null)
                _cliente.ClientCertificates = new X509CertificateCollection { configuracao.CertificadoDigital };
        }

        /// <summary>
        /// The start of the chained settings that the constructor takes.
        /// </summary>
        public static ConfiguracaoRestClient CriarConfiguracao(string urlBase) => new ConfiguracaoRestClient(urlBase);

        public async Task<T> GetAsync<T>(string recurso, Dictionary<string, object> parametros = null) => Ler<T>(await GetAsync(recurso, parametros));

        public Task<IRestResponse> GetAsync(string recurso, Dictionary<string, object> parametros = null) => Executar(Criar(recurso, Method.GET, parametros, null));

        public Task<IRestResponse> PostAsync(string recurso, Dictionary<string, object> parametros, object corpo) => Executar(Criar(recurso, Method.POST, parametros, corpo));

        /// <summary>
        /// Sends no query parameters.
        /// </summary>
        public async Task<T> PostAsync<T>(string recurso, object corpo) => Ler<T>(await PostAsync(recurso, null, corpo));

        public Task<IRestResponse> DeleteAsync(string recurso) => Executar(Criar(recurso, Method.DELETE, null, null));

        private RestRequest Criar(string recurso, Method metodo, Dictionary<string, object> parametros, object corpo)
        {
            var requisicao = new RestRequest(recurso, metodo);

            // Headers and the token are read from the settings on each request, so changes made to
            // them later apply to later calls.
            foreach (var header in _configuracao.Headers)
                requisicao.AddHeader(header.Key, header.Value);

            // A null or empty token sends no Authorization header at all.
            if (!string.IsNullOrEmpty(_configuracao.TokenBearer))
                requisicao.AddHeader("Authorization", "Bearer " + _configuracao.TokenBearer);

            // Values become text in the invariant culture, so 1.5 goes as "1.5" whatever the
            // machine's culture is.
            if (parametros != null)
                foreach (var parametro in parametros)
                    requisicao.AddQueryParameter(parametro.Key, Convert.ToString(parametro.Value, CultureInfo.InvariantCulture));

            // Only a string-to-string dictionary goes as form fields, and only when the content
            // type is exactly the form-urlencoded string, compared case by case. Any other body,
            // including such a dictionary under another content type, is serialized as JSON.
            if (corpo is IDictionary<string, string> campos && _configuracao.ContentType == FormUrlEncoded)
            {
                foreach (var campo in campos)
                    requisicao.AddParameter(campo.Key, campo.Value, ParameterType.GetOrPost);
            }
            else if (corpo != null)
            {
                // A null body adds nothing, so GET and DELETE go without one.
                requisicao.AddJsonBody(corpo);
            }

            return requisicao;
        }

        private Task<IRestResponse> Executar(RestRequest requisicao) => _cliente.ExecuteAsync(requisicao);

        /// <summary>
        /// Null, empty or blank content gives default(T), which is null for classes and 0 for
        /// numbers. Any other content is read with Json.NET whatever the status code, so an error
        /// body is read as T too, and a body that is not JSON makes the call throw.
        /// </summary>
        private static T Ler<T>(IRestResponse resposta) =>
            string.IsNullOrWhiteSpace(resposta?.Content) ? default(T) : JsonConvert.DeserializeObject<T>(resposta.Content);
    }
}
