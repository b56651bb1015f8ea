/*
 * Wraps a remote JSON web service for one company and branch pair. It reads reference lists
 * (street types, localities, pesticides, pesticide measures) with GET requests, and it posts
 * pesticide movements and prescriptions, to include or cancel them, as JSON. The two-argument
 * constructor reads the branch's environment flag and credentials from TBL_EMPRESAS_FILIAIS, picks
 * the base URL and logs in. Login stores the returned session in sessao and writes SessionID and
 * UserAuth back to the table. Each POST method turns that session into cookies through
 * AtualizarCookie before sending, and routes the reply, normal or WebException, through
 * ParseResponseCidasc.
 */
using DapperExtensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Mivorio.Empresarial.Servico.Cidasc
{
    /// <summary>
    /// Each instance holds its own session, cookie container and base URL, so requests made through
    /// one instance share the same login state.
    /// </summary>
    public class ApiCidasc
    {
        #region Construtor
        /// <summary>
        /// First loaded from the database in BuscarSessao, then replaced by the body Login
        /// deserializes; AtualizarCookie and GravarChaveAcessoApi read its SessionID and UserAuth,
        /// so it must be set before any POST method runs.
        /// </summary>
        private Session sessao;
        private RepositorioBase repositorio;
        private int codigoEmpresa;
        private int codigoFilial;
        private WebClient webClient = new WebClient();

        /// <summary>
        /// Ends with a slash because most endpoint paths are appended directly after it; the
        /// two-argument constructor replaces it in ConfigurarAmbiente.
        /// </summary>
        private string url = "https://sigensvc.cidasc.sc.gov.br/";
        /// <summary>
        /// Shared by every POST request of this instance; AtualizarCookie adds the session cookies
        /// to it before each send.
        /// </summary>
        private CookieContainer CookieContainer = new CookieContainer();

        /// <summary>
        /// The order matters: repositorio must exist before the queries, and ConfigurarAmbiente
        /// must set url before BuscarSessao calls Login, because Login builds its endpoint from
        /// url. Creating an instance therefore performs a network login and a database update, and
        /// any failure propagates to the caller.
        /// </summary>
        public ApiCidasc(int codigoEmpresa, int codigoFilial)
        {
            try
            {
                this.codigoEmpresa = codigoEmpresa;
                this.codigoFilial = codigoFilial;

                this.repositorio = new RepositorioBase();
                ConfigurarWebClient();
                ConfigurarAmbiente();
                BuscarSessao();
            }
            catch (Exception)
            {
                // The catch only rethrows, keeping the original stack trace; it adds no handling.
                throw;
            }
        }

        /// <summary>
        /// Leaves repositorio and sessao null, both codes at zero and url at its default. Only the
        /// GET reference methods avoid sessao and repositorio; the POST methods, Login and Logout
        /// need them.
        /// </summary>
        public ApiCidasc()
        {
            try
            {
                ConfigurarWebClient();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Métodos de Busca de Dados CIDASC
        /// <summary>
        /// Sends a GET to TipoLogradouro/Pesquisar and deserializes the body into the
        /// TipoLogradouros wrapper, returning its tipos list. A non-success HTTP status makes
        /// GetResponse throw WebException, which is rethrown unchanged.
        /// </summary>
        public List<TipoLogradouro> TipoLogradouro()
        {
            string service = string.Format("{0}TipoLogradouro/Pesquisar", url);
            // Adds CustomValidation to the process-wide ServicePointManager callback, so a server
            // certificate is accepted only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;

            HttpWebRequest httpWebRequest = null;
            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                // Sends the credentials of the account running the process if the server asks for
                // integrated authentication.
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Console.WriteLine(httpWebResponse.StatusDescription);

                Stream receiveStream = httpWebResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                var resultJson = readStream.ReadToEnd();

                // This instance only supplies the type to the serializer; ReadObject returns a new
                // object that replaces it.
                TipoLogradouros tipoLogradouros = new TipoLogradouros();
                MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(resultJson));
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                    new System.Runtime.Serialization.Json.DataContractJsonSerializer(tipoLogradouros.GetType());
                tipoLogradouros = ser.ReadObject(ms) as TipoLogradouros;

                readStream.Close();
                receiveStream.Close();
                httpWebResponse.Close();
                return tipoLogradouros.tipos;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For "SC" the Santa Catarina endpoint is called with no query string; any other value,
        /// including lower-case "sc", calls the other-states endpoint with both arguments. Example:
        /// sgUf "PR" and 1234567 give
        /// LocalidadeOutrosEstados/Pesquisar?sgUf=PR&amp;nrCodigoIBGE=1234567.
        /// </summary>
        public IEnumerable<Localidade> Localidade(string sgUf, int nrCodigoIBGE)
        {
            string service = string.Format("{0}", this.url) +
                (sgUf == "SC" ? "LocalidadeDeSantaCatarina/Pesquisar" : string.Format("LocalidadeOutrosEstados/Pesquisar?sgUf={0}&nrCodigoIBGE={1}", sgUf, nrCodigoIBGE));
           
            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;
            
            HttpWebRequest httpWebRequest = null;
            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Console.WriteLine(httpWebResponse.StatusDescription);

                Stream receiveStream = httpWebResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);
                var resultJson = readStream.ReadToEnd();
                Localidades localidadeResult = new Localidades();
                MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(resultJson));
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                    new System.Runtime.Serialization.Json.DataContractJsonSerializer(localidadeResult.GetType());
                localidadeResult = ser.ReadObject(ms) as Localidades;

                readStream.Close();
                receiveStream.Close();
                httpWebResponse.Close();
                // The list is filtered again on this side, so even the Santa Catarina call returns
                // only the entries whose nrCodigoIBGE equals the argument; with no match the
                // result is an empty list.
                return localidadeResult.localidades.Where(x => x.nrCodigoIBGE == nrCodigoIBGE).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// nrRegistroMapa is sent to the server as a query value, while descricaoAgrotoxico is
        /// applied only locally after the whole list is downloaded.
        /// </summary>
        public IEnumerable<Agrotoxico> ObterAgrotoxicos(string nrRegistroMapa = "", string descricaoAgrotoxico = "")
        {
            // With the default empty string the query becomes nrRegistroMapa= with no value.
            string service = $"{url}Agrotoxico/Pesquisar?nrRegistroMapa={nrRegistroMapa}";

            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;

            HttpWebRequest httpWebRequest = null;
            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Console.WriteLine(httpWebResponse.StatusDescription);

                Stream receiveStream = httpWebResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                var resultJson = readStream.ReadToEnd();

                Agrotoxicos agrotoxicos = new Agrotoxicos();
                MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(resultJson));
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                    new System.Runtime.Serialization.Json.DataContractJsonSerializer(agrotoxicos.GetType());
                agrotoxicos = ser.ReadObject(ms) as Agrotoxicos;

                readStream.Close();
                receiveStream.Close();
                httpWebResponse.Close();

                // The filter is an ordinal, case-sensitive substring match on nmMarcaComercial:
                // "Round" matches "Roundup" but "round" does not. Null or empty
                // descricaoAgrotoxico returns the full list.
                if (!string.IsNullOrEmpty(descricaoAgrotoxico))
                    return agrotoxicos.agrotoxicos.Where(x => x.nmMarcaComercial.Contains(descricaoAgrotoxico)).ToList();

                return agrotoxicos.agrotoxicos;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same GET and deserialize pattern as the other reference lists, returning the
        /// agrotoxicoMedida list of the AgrotoxicosMedidas wrapper.
        /// </summary>
        public IEnumerable<AgrotoxicoMedida> ObterAgrotoxicoMedida()
        {
            string service = string.Format("{0}/AgrotoxicoMedida/Pesquisar", this.url);
            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;

            HttpWebRequest httpWebRequest = null;
            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Console.WriteLine(httpWebResponse.StatusDescription);

                Stream receiveStream = httpWebResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                var resultJson = readStream.ReadToEnd();

                AgrotoxicosMedidas medidasResult = new AgrotoxicosMedidas();
                MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(resultJson));
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                    new System.Runtime.Serialization.Json.DataContractJsonSerializer(medidasResult.GetType());
                medidasResult = ser.ReadObject(ms) as AgrotoxicosMedidas;
                readStream.Close();
                receiveStream.Close();
                httpWebResponse.Close();

                return medidasResult.agrotoxicoMedida;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region Métodos de Incluir Movimentação no CIDASC
        /// <summary>
        /// Posts a pesticide movement as JSON with the session cookies and returns the service's
        /// reply parsed by ParseResponseCidasc. Null properties are left out of the JSON.
        /// </summary>
        public ResponseCidasc IncluirMovimentacaoAgrotoxico(MovimentacaoAgrotoxico movimentacaoAgrotoxico)
        {
            var request = (HttpWebRequest)WebRequest.Create($"{url}AgrotoxicoMovimentacao/Incluir");
            request.ContentType = "application/json";

            request.Method = "POST";
            // AtualizarCookie uses request.Host, which is known as soon as the request is created
            // from its URI. The container has to be assigned before GetRequestStream, because the
            // headers can no longer be changed after that call.
            AtualizarCookie(request);
            request.CookieContainer = CookieContainer;
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                string json = JsonConvert.SerializeObject(movimentacaoAgrotoxico, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // The file is written before the body is sent, so it exists even when the send
                // fails; an IO error here stops the call before anything reaches the service.
                GravarArquivoMovimentacoes(json);
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }

            // Only WebException is turned into a response object; exceptions such as
            // UsuarioNaoAutenticado thrown by ParseResponseCidasc reach the caller.
            try
            {
                return TratarResponse(request);
            }
            catch (WebException e)
            {
                return TratarResponseException(e);
            }
        }
        #endregion
        #region Métodos de Cancelar Movimentação no CIDASC
        /// <summary>
        /// Same request pattern as IncluirMovimentacaoAgrotoxico against the cancel endpoint,
        /// without writing a copy of the JSON to disk.
        /// </summary>
        public ResponseCidasc CancelarMovimentacaoAgrotoxico(MovimentacaoAgrotoxico movimentacaoAgrotoxico)
        {
            var request = (HttpWebRequest)WebRequest.Create($"{url}AgrotoxicoMovimentacao/Cancelar");
            request.ContentType = "application/json";

            request.Method = "POST";
            AtualizarCookie(request);
            request.CookieContainer = CookieContainer;
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                string json = JsonConvert.SerializeObject(movimentacaoAgrotoxico, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }

            try
            {
                return TratarResponse(request);
            }
            catch (WebException e)
            {
                return TratarResponseException(e);
            }
        }
        #endregion
        #region Métodos de Incluir Receituario no CIDASC
        /// <summary>
        /// Posts a prescription. Besides nulls, DefaultValueHandling.Ignore also omits properties
        /// that hold their type's default, so a numeric field equal to 0 or a bool equal to false
        /// is not sent at all.
        /// </summary>
        public ResponseCidasc IncluirReceituario(Receituario receituario)
        {
            var request = (HttpWebRequest)WebRequest.Create($"{url}Receituario/Incluir");
            request.ContentType = "application/json";

            request.Method = "POST";
            AtualizarCookie(request);
            request.CookieContainer = CookieContainer;
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                string json = JsonConvert.SerializeObject(receituario, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });

                GravarArquivoReceituario(json);
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }

            try
            {
                return TratarResponse(request);
            }
            catch (WebException e)
            {
                return TratarResponseException(e);
            }
        }
        #endregion
        #region Métodos de Cancelar Receituario no CIDASC
        /// <summary>
        /// Cancels a prescription using a ReceituarioTransmitido, with the same serializer settings
        /// as IncluirReceituario and no file copy.
        /// </summary>
        public ResponseCidasc CancelarReceituario(ReceituarioTransmitido receituario)
        {
            var request = (HttpWebRequest)WebRequest.Create($"{url}Receituario/Cancelar");
            request.ContentType = "application/json";

            request.Method = "POST";
            AtualizarCookie(request);
            request.CookieContainer = CookieContainer;
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                string json = JsonConvert.SerializeObject(receituario, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }

            try
            {
                return TratarResponse(request);
            }
            catch (WebException e)
            {
                return TratarResponseException(e);
            }
        }
        #endregion
        #region Métodos de Sessão do CIDASC (Login/Logout)
        /// <summary>
        /// Reads the branch's user and stored password, posts them as one form field and keeps the
        /// returned session in memory, as cookies and in the database.
        /// </summary>
        public void Login()
        {
            string service = string.Format("{0}Acesso/Login", url);
            HttpWebRequest httpWebRequest = null;

            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;

            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                httpWebRequest.Method = "POST";

                string usuario = repositorio
                    .BuscarPorQuery<string>($"SELECT DS_USUARIO_CIDASC FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
                string senha = repositorio
                    .BuscarPorQuery<string>($"SELECT DS_SENHA_CIDASC FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

                // Only empty strings are checked here; in the constructor path BuscarSessao has
                // already thrown for null or empty values.
                if (usuario == "" || senha == "")
                    throw new LoginSenhaNaoCadastrado("Usuário ou Senha Não Cadastrado!");

                // The stored password goes through EncryptStringSample.Decrypt, then
                // "usuario:senha" is Base64-encoded as UTF-8. Example: user "abc" and password
                // "xyz" give "abc:xyz" and authToken=YWJjOnh5eg==.
                string postData = $"authToken={Base64Encode($"{usuario}:{EncryptStringSample.Decrypt(senha)}")}";

                byte[] data = System.Text.Encoding.UTF8.GetBytes(postData);

                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = data.Length;
                Stream stream = httpWebRequest.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();

                StreamReader readStream = new StreamReader(receiveStream);
                string responseText = readStream.ReadToEnd();

                // The order matters: sessao is replaced first, so AtualizarCookie and
                // GravarChaveAcessoApi both use the values just returned instead of those loaded
                // from the database.
                this.DeserializeSessao(responseText);
                AtualizarCookie(httpWebRequest);
                GravarChaveAcessoApi();

                readStream.Close();
                receiveStream.Close();
                response.Close();
            }
            catch (Exception e)
            {
                // Maps two exact exception messages to LoginSenhaNaoCadastrado. Anything else,
                // including the LoginSenhaNaoCadastrado thrown above, whose text differs, is
                // rethrown as it is.
                if (e.Message == "O valor passado para o parâmetro authToken não está codificado em base64." ||
                    e.Message == "Usuário ou senha inválidos.")
                    throw new LoginSenhaNaoCadastrado("Usuário ou Senha Inválido!");

                throw;
            }
        }

        /// <summary>
        /// Calls the logout endpoint, discards the body and clears the stored session columns. A
        /// non-success status makes GetResponse throw before RemoverChaveAcessoApi runs, so the
        /// database keeps the keys in that case.
        /// </summary>
        public HttpStatusCode Logout()
        {
            string service = $"{url}Acesso/Logout";
            ServicePointManager.ServerCertificateValidationCallback += CustomValidation;

            HttpWebRequest httpWebRequest = null;
            httpWebRequest = (HttpWebRequest)WebRequest.Create(service);
            try
            {
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                Console.WriteLine(httpWebResponse.StatusDescription);

                Stream receiveStream = httpWebResponse.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);

                readStream.ReadToEnd();

                this.RemoverChaveAcessoApi();

                HttpStatusCode statusCode = httpWebResponse.StatusCode;
                readStream.Close();
                receiveStream.Close();
                httpWebResponse.Close();

                // The status is read before Close, because the response object cannot be read once
                // it is closed.
                return statusCode;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region Desserialização
        /// <summary>
        /// Replaces sessao with the object read from the JSON by DataContractJsonSerializer; the
        /// instance created first only supplies the type.
        /// </summary>
        private void DeserializeSessao(string jsonResponse)
        {
            sessao = new Session();
            MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonResponse));
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(sessao.GetType());
            sessao = ser.ReadObject(ms) as Session;
        }

        private ResponseCidasc DeserializeResponse(string jsonResponse)
        {
            ResponseCidasc responseCidasc = new ResponseCidasc();
            MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonResponse));
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(responseCidasc.GetType());
            return ser.ReadObject(ms) as ResponseCidasc;
        }
        #endregion
        #region Métodos de Apoio
        /// <summary> Remove os dados de SESSION_ID e USER_AUTH do Banco. </summary>
        private void RemoverChaveAcessoApi()
        {
            // Both columns are set to empty strings, not NULL, which the ISNULL in BuscarSessao
            // would also read as empty.
            string updateFilial = $"UPDATE TBL_EMPRESAS_FILIAIS SET DS_SESSION_ID_CIDASC = '{string.Empty}', DS_USER_AUTH_CIDASC = '{string.Empty}' " +
                $"WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}";

            repositorio.Query(updateFilial);
        }

        /// <summary> Configura o ambiente (Homologação/Produção) que a API CIDASC irá trabalhar no CIDASC. </summary>
        private void ConfigurarAmbiente()
        {
            string qryAmbiente = $"SELECT X_AMBIENTE_CIDASC FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {this.codigoEmpresa} AND CD_FILIAL = {this.codigoFilial}";

            // A stored 0 selects the homologation host; any other value, such as 1, selects
            // production.
            bool ambienteHomologacao = repositorio.BuscarPorQuery<int>(qryAmbiente) == 0;

            url = ambienteHomologacao ? "https://svchomologacao.sigen.cidasc.sc.gov.br/" : "https://sigensvc.cidasc.sc.gov.br/";
        }

        /// <summary> Busca os dados de SESSION_ID e USER_AUTH do Banco e popula a Objeto Sessao. </summary>
        private void BuscarSessao()
        {
            // Throws when either credential is null or empty, so no network call is made for a
            // branch without a login.
            string usuario = repositorio
                .BuscarPorQuery<string>($"SELECT DS_USUARIO_CIDASC FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
            string senha = repositorio
                .BuscarPorQuery<string>($"SELECT DS_SENHA_CIDASC FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            if (string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty(senha))
                throw new LoginSenhaNaoCadastrado("Usuário não autenticado. Cadastre Login e Senha no Cadastro de Filiais.");

            WebRequest request = WebRequest.Create(this.url);
            string qrySessao = $"SELECT ISNULL(DS_SESSION_ID_CIDASC, '') AS SessionID, ISNULL(DS_USER_AUTH_CIDASC, '') AS UserAuth FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}";

            // The aliases SessionID and UserAuth match the Session properties, and ISNULL turns
            // missing values into empty strings instead of null.
            sessao = repositorio.BuscarPorQuery<Session>(qrySessao);

            // Login always runs afterwards and overwrites the session loaded above with a fresh
            // one.
            this.Login();
        }

        /// <summary> Salva os dados de SESSION_ID e USER_AUTH no Banco. </summary>
        private void GravarChaveAcessoApi()
        {
            // Single quotes are doubled so values are stored literally: a'b becomes 'a''b'. A null
            // value is interpolated as an empty string.
            string updateFilial = $"UPDATE TBL_EMPRESAS_FILIAIS SET DS_SESSION_ID_CIDASC = '{this.sessao.SessionID?.Replace("'", "''")}', DS_USER_AUTH_CIDASC = '{this.sessao.UserAuth?.Replace("'", "''")}' " +
                $"WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}";

            repositorio.Query(updateFilial);
        }

        /// <summary> Configura as definições padrões da Objeto WebClient. </summary>
        private void ConfigurarWebClient()
        {
            // Sets UTF-8 text encoding and a fixed User-Agent header on the shared WebClient.
            webClient.Encoding = System.Text.Encoding.UTF8;
            webClient.Headers.Add("User-Agent", "Nobody");
        }

        /// <summary> Adiciona na <see cref="CookieContainer"/> os dados de <see cref="Session"/> de SESSION_ID e USER_AUTH. </summary>
        private void AtualizarCookie(HttpWebRequest httpWebRequest)
        {
            // The cookie domain is the host of the request being sent, so the container offers
            // these cookies to that host, which is the same for every endpoint built from url.
            this.CookieContainer.Add(new Cookie("SessionID", this.sessao.SessionID) { Domain = httpWebRequest.Host });
            this.CookieContainer.Add(new Cookie("UserAuth", this.sessao.UserAuth) { Domain = httpWebRequest.Host });
        }

        /// <summary> Método Centralizador de Tratar Response. </summary>
        /// <param name="httpWebRequest"> Objeto Request do HttpWebRequest do CIDASC. </param>
        /// <returns> Retorna Objeto <see cref="ResponseCidasc"/> Centralizado pelo o método <see cref="ParseResponseCidasc(string)"/>. </returns>
        private ResponseCidasc TratarResponse(HttpWebRequest httpWebRequest)
        {
            // GetResponse throws WebException for error statuses, which the callers catch and pass
            // to TratarResponseException.
            using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
            {
                if (httpWebRequest.HaveResponse && httpResponse != null)
                    using (var stream = new StreamReader(httpResponse.GetResponseStream()))
                        return this.ParseResponseCidasc(stream.ReadToEnd());
            }

            // Reached only when there is no usable response, so callers may receive null.
            return null;
        }

        /// <summary> Retorna o Objeto deserializado do Response do CIDASC. </summary>
        /// <param name="responseText"> Text do Response convertido em <see cref="string"/>. </param>
        /// <returns> Retorna Objeto <see cref="ResponseCidasc"/> convertido de um <see cref="string"/>. </returns>
        private ResponseCidasc ParseResponseCidasc(string responseText)
        {
            // Three cases. A body containing the exact text {"Data":{ is read as
            // ResponseReceituario and wrapped in ResponseCidasc. Either exact unauthenticated
            // message, with or without the final period, throws. Anything else is deserialized
            // directly as ResponseCidasc. Because the match is on exact text, a body with spaces,
            // such as { "Data": {, falls to the last case.
            if (responseText.Contains("{\"Data\":{"))
                return new ResponseCidasc(JsonConvert.DeserializeObject<ResponseReceituario>(responseText));
            else if (responseText == "{\"Msg\":[\"Usuário não autenticado.\"]}" || responseText == "{\"Msg\":[\"Usuário não autenticado\"]}")
                throw new UsuarioNaoAutenticado("Usuário não autenticado.");

            return JsonConvert.DeserializeObject<ResponseCidasc>(responseText);
        }

        /// <summary> Método Centralizador de Tratar Response Exception. </summary>
        /// <param name="e"> Objeto WebException do CIDASC. </param>
        /// <returns> Retorna Objeto <see cref="ResponseCidasc"/> Centralizado pelo o método <see cref="ParseResponseCidasc(string)"/>. </returns>
        private ResponseCidasc TratarResponseException(WebException e)
        {
            // When the error carries a response, its body is parsed like a normal reply, so an
            // error status with a JSON message becomes a ResponseCidasc instead of an exception.
            // With no response, only the two listed messages raise UsuarioNaoAutenticado.
            try
            {
                if (e.Response != null)
                    using (var httpResponse = (HttpWebResponse)e.Response)
                        using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            return ParseResponseCidasc(streamReader.ReadToEnd());
                else if (e.Message == "A conexão subjacente estava fechada: Não foi possível estabelecer relação de confiança para o canal seguro de SSL/TLS." ||
                    e.Message == "{\"Msg\":[\"Usuário não autenticado.\"]}")
                    throw new UsuarioNaoAutenticado(e.Message);
            }
            catch (Exception)
            {
                throw;
            }

            // Reached when there is no response and the message matches neither case, so the POST
            // methods then return null.
            return null;
        }

        /// <summary> Método de Validação de Certificado. </summary>
        private static bool CustomValidation(Object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            // Returns true only when the SslPolicyErrors value is None.
            return error == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary> Encodar string em Base64. </summary>
        /// <param name="plainText"> Parametro a ser Encodado. </param>
        /// <returns> Retorna o string Encodado em Base64. </returns>
        private string Base64Encode(string plainText)
        {
            // The text is converted to UTF-8 before encoding, so a non-ASCII character takes two
            // or more bytes before the Base64 step.
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary> Grava um Arquivo Físico com o JSON que está sendo enviado ao CIDASC. </summary>
        /// <param name="json"> Dados do Json que será gravado como Arquivo Físico. </param>
        private void GravarArquivoReceituario(string json)
        {
            // The setting is concatenated without a separator, so it must end with one:
            // "C:\\dados\\" gives "C:\\dados\\cidasc". A missing setting gives the relative path
            // "cidasc".
            string path = ConfigurationManager.AppSettings["Empresarial"] + "cidasc";
            // The timestamp uses the current culture's DateTime.ToString with '/', ':' and spaces
            // removed, so "dd/MM/yyyy HH:mm:ss" becomes ddMMyyyyHHmmss, which is precise to the
            // second.
            string fileName = System.IO.Path.Combine(path, $"receituario-{DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "")}.txt");

            // Creates the folder if needed before the file is written.
            Directory.CreateDirectory(path);
            File.Create(fileName).Dispose();
            File.WriteAllText(fileName, json);
        }

        /// <summary> Grava um Arquivo Físico com o JSON que está sendo enviado ao CIDASC. </summary>
        /// <param name="json"> Dados do Json que será gravado como Arquivo Físico. </param>
        private void GravarArquivoMovimentacoes(string json)
        {
            // Same as GravarArquivoReceituario, with the movimentacao- prefix in the file name.
            string path = ConfigurationManager.AppSettings["Empresarial"] + "cidasc";
            string fileName = System.IO.Path.Combine(path, $"movimentacao-{DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "")}.txt");

            Directory.CreateDirectory(path);
            File.Create(fileName).Dispose();
            File.WriteAllText(fileName, json);
        }
        #endregion
    }
}
