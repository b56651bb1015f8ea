/*
 * Holds a REST client's settings. Each method stores one value and returns the same instance, so
 * calls chain from CriarConfiguracao(url). MivorioRestClientAsync copies the timeout and the
 * certificate once, when it is built, but reads the headers, the token and the content type again
 * on every request.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Mivorio.Empresarial.ComunicaoRestSharp.Configuracao
{
    /// <summary>
    /// Settings of a REST client, filled in one call after another from
    /// MivorioRestClientAsync.CriarConfiguracao(urlBase).
    /// </summary>
    public class ConfiguracaoRestClient
    {
        public ConfiguracaoRestClient(string urlBase)
        {
            UrlBase = urlBase;
        }

        public string UrlBase { get; }
        /// <summary>
        /// Null leaves the client's own timeout as it is.
        /// </summary>
        public TimeSpan? Timeout { get; private set; }
        public string ContentType { get; private set; }
        public string TokenBearer { get; private set; }
        public X509Certificate2 CertificadoDigital { get; private set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public ConfiguracaoRestClient AdicionarCertificadoDigital(X509Certificate2 certificado)
        {
            CertificadoDigital = certificado;
            return this;
        }

        public ConfiguracaoRestClient DefinirTimeout(TimeSpan timeout)
        {
            Timeout = timeout;
            return this;
        }

        public ConfiguracaoRestClient DefinirContentType(string contentType)
        {
            ContentType = contentType;
            return this;
        }

        public ConfiguracaoRestClient AdicionarHeader(string nome, string valor)
        {
            // Indexer assignment, so setting the same header name twice keeps the later value
            // instead of throwing.
            Headers[nome] = valor;
            return this;
        }

        public ConfiguracaoRestClient DefinirAutenticacaoBearer(string token)
        {
            TokenBearer = token;
            return this;
        }
    }
}
