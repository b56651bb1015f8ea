/*
 * Sends e-mail through the Microsoft Graph API with a delegated token obtained from MSAL as a
 * public client. The sender's MSAL token cache is kept in a repository record. It is decrypted
 * before MSAL reads it and encrypted before it is saved back, so a stored refresh token lets later
 * sends skip sign-in. A send first acquires the token, then builds an anonymous object in the
 * Graph sendMail shape, posts it, and treats only HTTP 202 as success.
 */
using Identity = Microsoft.Identity.Client;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Recursos;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Integracoes.MicrosoftGraph
{
    public class IntegracaoMicrosoftGraphServico : IIntegracaoMicrosoftGraphServico, IAutoInjecao
    {
        private readonly IAutenticacaoEmailRepositorio _autenticacaoEmailRepositorio;
        /// <summary>
        /// offline_access requests a refresh token, which is what lets the silent acquisition below
        /// succeed on later calls.
        /// </summary>
        private readonly string[] _scopes = new string[] { "Mail.Send", "User.Read", "offline_access" };

        public IntegracaoMicrosoftGraphServico(IAutenticacaoEmailRepositorio autenticacaoEmailRepositorio)
        {
            _autenticacaoEmailRepositorio = autenticacaoEmailRepositorio;
        }

        public async Task<bool> EnviarEmailOAuth2Async(EnviarEmailDto envioEmailModel)
        {
            var accessToken = await GerarTokenAcessoAsync(envioEmailModel.Remetente);

            // Recipients arrive as one string separated by ';'. An empty entry, such as one left
            // by a trailing ';', is dropped.
            string[] destinatarios = envioEmailModel.Destinatario.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var emailMessage = MontarEmailMicrosoftGraph(envioEmailModel, destinatarios);

            var api = new ApiMicrosoftGraph(accessToken);

            var response = await api.EnviarEmailOAuth2Async(emailMessage);

            if (response.StatusCode == HttpStatusCode.Accepted)
            {
                return true;
            }
            else
            {
                // The message uses the response body when there is one; when the body is null,
                // RestSharp's transport error text is used instead.
                throw new InvalidOperationException($"Falha ao enviar e-mail (HTTP - {(int)response.StatusCode}): {response.Content ?? response.ErrorMessage }");
            }
        }


        private async Task<string> GerarTokenAcessoAsync(string emailRemetente)
        {
            try
            {
                // The application is rebuilt on every call, so its in-memory cache starts empty
                // and depends entirely on the stored record loaded by the callbacks below.
                var app = Identity::PublicClientApplicationBuilder.Create(AzureEnviroments.clientIdAppAzure)
                         .WithRedirectUri("https://localhost")
                         .WithAuthority(Identity::AzureCloudInstance.AzurePublic, AzureEnviroments.tenant)
                         .Build();

                // 1. Busca a autenticação ou cria uma nova
                var auth = _autenticacaoEmailRepositorio.ObterPorEmail(emailRemetente);

                // An unknown sender gets a new, unsaved record, which is persisted only once MSAL
                // changes the cache.
                if (auth == null)
                {
                    auth = new AutenticacaoEmail { Email = emailRemetente };
                }

                var authCache = auth;

                // Before MSAL reads the cache, the stored AES text is decrypted and loaded in MSAL
                // v3 format. An empty stored value leaves the cache empty.
                app.UserTokenCache.SetBeforeAccess(args =>
                {
                    // Se o nosso objeto tiver cache guardado, injeta no MSAL
                    if (!string.IsNullOrEmpty(authCache.MsalCache))
                    {
                        // --- Descriptografia AQUI ---
                        string decryptedCache = Bibliotecas.Criptografias.CriptografiaServico.Descriptografar_Aes(authCache.MsalCache);

                        args.TokenCache.DeserializeMsalV3(Encoding.UTF8.GetBytes(decryptedCache));
                    }
                });

                app.UserTokenCache.SetAfterAccess(args =>
                {
                    // Saves only when the cache has changed. It serializes, encrypts, and then
                    // inserts or updates the record, so the value written is the encrypted form.
                    if (args.HasStateChanged)
                    {
                        // Salva o cache do MSAL no nosso objeto de autenticação
                        authCache.MsalCache = Encoding.UTF8.GetString(args.TokenCache.SerializeMsalV3());

                        // --- Criptografia AQUI ---
                        authCache.MsalCache = Bibliotecas.Criptografias.CriptografiaServico.Criptografar_Aes(authCache.MsalCache);

                        // Grava no banco através do Repositório
                        _autenticacaoEmailRepositorio.InserirAtualizar(authCache);
                    }
                });

                var accounts = await app.GetAccountsAsync();

                // The cached account must match the sender's address, ignoring case, and any other
                // accounts in the same cache are ignored.
                var account = accounts.FirstOrDefault(x => x.Username.Equals(emailRemetente,
                                                    StringComparison.OrdinalIgnoreCase));

                if (account != null)
                {
                    try
                    {
                        // MsalUiRequiredException means there is no usable cached token or refresh
                        // token, so it is swallowed to reach interactive login. Any other
                        // exception goes to the outer catch.
                        return (await app.AcquireTokenSilent(_scopes, account).ExecuteAsync()).AccessToken;
                    }
                    catch (Identity::MsalUiRequiredException)
                    {
                        // Nenhum refresh token disponível — fallback abaixo força login interativo.
                    }
                }

                // Interactive sign-in opens an embedded browser window pre-filled with the
                // sender's address, so this path needs a user present at the machine.
                Identity::AcquireTokenInteractiveParameterBuilder r = app.AcquireTokenInteractive(_scopes);
                r = r.WithLoginHint(emailRemetente)
                       .WithUseEmbeddedWebView(true);

                return (await r.ExecuteAsync()).AccessToken;

            }
            catch (Exception ex)
            {
                // Any failure in token acquisition, including repository and interactive login
                // errors, is rethrown with the sender's e-mail in the message and the original
                // exception as the inner exception.
                throw new Exception($"Ocorreu um erro ao tentar obter o token de acesso para o e-mail '{emailRemetente}': {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Copias, CopiasOcultas and Anexos may be empty but must not be null, because Select on
        /// null throws. Recipients are materialized as an array, while copies and blind copies stay
        /// lazy sequences.
        /// </summary>
        private object MontarEmailMicrosoftGraph(EnviarEmailDto envioEmailModel, string[] destinatarios)
        {
            // Attachments are sent as Graph file attachments, with Base64 content (for example,
            // bytes {1,2,3} become "AQID") and a MIME type derived from the file extension.
            // saveToSentItems keeps a copy in the sender's Sent Items.
            return new
            {
                message = new
                {
                    subject = envioEmailModel.Assunto,
                    body = new
                    {
                        contentType = "html",
                        content = envioEmailModel.Corpo
                    },
                    toRecipients = destinatarios.Select(email => new
                    {
                        emailAddress = new { address = email }
                    }).ToArray(),
                    ccRecipients = envioEmailModel.Copias.Select(copia => new
                    {
                        emailAddress = new { address = copia }
                    }),
                    bccRecipients = envioEmailModel.CopiasOcultas.Select(copiaOculta => new
                    {
                        emailAddress = new { address = copiaOculta }
                    }),
                     // Anexos sendo convertidos para o formato que a API entende
                    attachments = envioEmailModel.Anexos.Select(anexo => new Dictionary<string, object>
                    {
                        { "@odata.type", "#microsoft.graph.fileAttachment" }, // Obrigatório
                        { "name", anexo.NomeArquivo },
                        { "contentBytes", Convert.ToBase64String(anexo.Conteudo) }, // Convertendo byte[] para Base64
                        { "contentType", UtilitarioTexto.GetMimeType(anexo.ExtensaoArquivo) }
                    }).ToList()
                },
                saveToSentItems = true
            };
        }
    }
}
