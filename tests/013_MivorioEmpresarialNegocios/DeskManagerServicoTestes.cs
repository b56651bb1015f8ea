using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Mivorio.Empresarial.Negocios.Integracoes.DeskManager;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The helpdesk route of a user: the helpdesk keys come from the BigData generic data, then the
    /// helpdesk is asked for a token and the route. One small HTTP server on 127.0.0.1 stands for
    /// both (settings UrlApiBigData and UrlApiDeskManager), in an application domain of its own.
    /// </summary>
    public class DeskManagerServicoTestes
    {
        public class Executor : MarshalByRefObject
        {
            public string Rota(string email)
            {
                var retorno = new DeskManagerServico(null).ObterRotaAtendimento(email);
                return retorno.Url + "|" + retorno.Erro;
            }
        }

        [Fact]
        public void RotaDeAtendimentoUsaAsChavesDoBigDataEOTokenDoDeskManager()
        {
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            var porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "<configuration><appSettings>" +
                $"<add key=\"UrlApiBigData\" value=\"http://127.0.0.1:{porta}/bigdata\" />" +
                $"<add key=\"UrlApiDeskManager\" value=\"http://127.0.0.1:{porta}/desk\" />" +
                "</appSettings></configuration>");
            var dominio = AppDomain.CreateDomain("DeskManager", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = arquivo });
            var pedidos = new List<string>();
            var respostas = new Dictionary<string, string>
            {
                ["/bigdata/dadosgenericos/chaveambientedeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveambientedeskmanager\",\"Valor\":\"AMB\"}]}",
                ["/bigdata/dadosgenericos/chaveoperadordeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveoperadordeskmanager\",\"Valor\":\"OPE\"}]}",
                ["/desk/Login/autenticar"] = "\"TOKEN1\"",
                ["/desk/Usuarios/rota"] = "{\"Url\":\"http://atendimento/ana\"}",
            };
            try
            {
                using (var servidor = new HttpListener())
                {
                    servidor.Prefixes.Add($"http://127.0.0.1:{porta}/");
                    servidor.Start();
                    Task.Run(() =>
                    {
                        while (servidor.IsListening)
                        {
                            HttpListenerContext contexto;
                            try { contexto = servidor.GetContext(); } catch { return; }
                            string corpo;
                            using (var leitor = new StreamReader(contexto.Request.InputStream))
                                corpo = leitor.ReadToEnd();
                            var caminho = contexto.Request.Url.AbsolutePath;
                            pedidos.Add(contexto.Request.HttpMethod + " " + caminho + " " + contexto.Request.Headers["Authorization"] + " " + corpo);
                            var resposta = Encoding.UTF8.GetBytes(respostas[caminho]);
                            contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                            contexto.Response.Close();
                        }
                    });
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    var rota = executor.Rota("ana@exemplo.com");
                    var quantidadeComEmail = pedidos.Count;
                    var semEmail = executor.Rota("");

                    Assert.Equal("http://atendimento/ana|", rota);
                    Assert.Equal(new[]
                    {
                        "GET /bigdata/dadosgenericos/chaveambientedeskmanager  ",
                        "GET /bigdata/dadosgenericos/chaveoperadordeskmanager  ",
                        "POST /desk/Login/autenticar OPE {\"PublicKey\":\"AMB\"}",
                        "POST /desk/Usuarios/rota TOKEN1 {\"Email\":\"ana@exemplo.com\"}",
                    }, pedidos.GetRange(0, quantidadeComEmail));
                    Assert.Equal("|DeskManager - Erro ao Obter a Rota de Antendimento!", semEmail);
                    Assert.Equal(quantidadeComEmail + 2, pedidos.Count);
                }
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
            }
        }
    }
}
