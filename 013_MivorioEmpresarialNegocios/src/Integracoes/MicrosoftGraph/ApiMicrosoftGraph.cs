/*
 * Sends mail through the Microsoft Graph REST API on behalf of the user whose bearer token is
 * passed in. The constructor builds one REST client bound to that token, and the send method posts
 * through that client, so each token needs its own instance.
 */
namespace Mivorio.Empresarial.Negocios.Integracoes.MicrosoftGraph
{
    using Mivorio.Empresarial.ComunicaoRestSharp.Configuracao;
    using Mivorio.Empresarial.ComunicaoRestSharp.Interfaces;
    using Mivorio.Empresarial.ComunicaoRestSharp.Implementacoes;
    using RestSharp;
    using System;
    using System.Threading.Tasks;

    public class ApiMicrosoftGraph
    {
        /// <summary>
        /// The base URL comes from the UrlApiMicrosoftGraph app setting, falling back to the public
        /// Graph v1.0 endpoint; relative paths are resolved against it.
        /// </summary>
        private static readonly string Url = System.Configuration.ConfigurationManager.AppSettings["UrlApiMicrosoftGraph"] ?? "https://graph.microsoft.com/v1.0/";
        private IMivorioRestClientAsync _clienteRest;

        public ApiMicrosoftGraph(string token) => ConfigurarClienteRest(token);

        /// <summary>
        /// Envia e-mail usando a api do Microsoft Outlook
        /// </summary>
        public async Task<IRestResponse> EnviarEmailOAuth2Async(object body)
        {
            // In Graph, "me" is the user the token belongs to, so the mail is sent as that
            // account; the response is returned without checking its status.
            return await _clienteRest.PostAsync($"me/microsoft.graph.sendMail", null, body);
        }

        private void ConfigurarClienteRest(string token)
        {
            var configuracaoCliente = MivorioRestClientAsync.CriarConfiguracao(Url)
                .DefinirTimeout(TimeSpan.FromSeconds(30))
                .DefinirContentType("application/json")
                .AdicionarHeader("Accept", "application/json")
                .DefinirAutenticacaoBearer(token);

            _clienteRest = new MivorioRestClientAsync(configuracaoCliente);
        }
    }
}
