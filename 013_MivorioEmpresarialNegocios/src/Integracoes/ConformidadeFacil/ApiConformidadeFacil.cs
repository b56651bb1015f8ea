/*
 * Wraps two read-only GET queries of a tax classification service behind one REST client, which
 * the constructor configures once with the caller's certificate. Each public method builds its
 * relative path, adds any optional query values and deserializes the JSON body into a list of
 * response objects. Because the constructor does the setup, the client is always configured before
 * any query runs.
 */
using Mivorio.Empresarial.ComunicaoRestSharp.Configuracao;
using Mivorio.Empresarial.ComunicaoRestSharp.Implementacoes;
using Mivorio.Empresarial.ComunicaoRestSharp.Interfaces;
using Mivorio.Empresarial.Entities.Integracoes.ConformidadeFacil;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Integracoes.ConformidadeFacil
{
    public class ApiConformidadeFacil
    {
        private const string UrlBaseApi = "https://cff.svrs.rs.gov.br/api/v1/";

        private IMivorioRestClientAsync _clienteRest;

        public ApiConformidadeFacil(X509Certificate2 certificado)
        {
            ConfigurarClienteRest(certificado);
        }

        #region Métodos Públicos
        public async Task<List<CSTClassificacaoTributariaResponse>> ObterCSTClassificacoesTributariasAsync(string CST)
        {
            var queryParameters = new Dictionary<string, object>();
            // A null, empty or whitespace CST leaves the dictionary empty, so the request carries
            // no CST parameter at all rather than an empty one.
            if (!string.IsNullOrWhiteSpace(CST))
            {
                queryParameters.Add("CST", CST);
            }

            return await _clienteRest.GetAsync<List<CSTClassificacaoTributariaResponse>>("/consultas/classTrib", queryParameters);
        }

        public async Task<List<CreditoPresumidoResponse>> ObterCreditosPresumidosAsync()
        {
            return await _clienteRest.GetAsync<List<CreditoPresumidoResponse>>("/consultas/credPresumido");
        }

        #endregion

        #region Métodos Privados
        private void ConfigurarClienteRest(X509Certificate2 certificado)
        {
            // The certificate is attached to the client's requests, calls give up after 30
            // seconds, and JSON is declared both as the content type and in the Accept header.
            var config = MivorioRestClientAsync.CriarConfiguracao(UrlBaseApi)
                .AdicionarCertificadoDigital(certificado)
                .DefinirTimeout(TimeSpan.FromSeconds(30))
                .DefinirContentType("application/json")
                .AdicionarHeader("Accept", "application/json");

            _clienteRest = new MivorioRestClientAsync(config);
        }
        #endregion
    }
}
