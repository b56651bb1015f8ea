using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Tests
{
    /// <summary>
    /// A small HTTP server on a free port of 127.0.0.1 for the clients whose address is an app setting:
    /// the code runs in an application domain of its own, whose config file gives the settings that
    /// <c>configuracoes</c> writes for the port; each request is answered with the status and body that
    /// <c>responder</c> gives for it and its body.
    /// </summary>
    internal static class ServidorHttpTeste
    {
        internal static void Executar(Func<int, string> configuracoes, Func<HttpListenerRequest, string, Tuple<int, string>> responder, Action<AppDomain> executar)
        {
            var porta = PortaLivre();
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "<configuration><appSettings>" + configuracoes(porta) + "</appSettings></configuration>");
            var dominio = AppDomain.CreateDomain("ServidorHttpTeste", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = arquivo });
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
                            var resposta = responder(contexto.Request, corpo);
                            var bytes = Encoding.UTF8.GetBytes(resposta.Item2);
                            contexto.Response.StatusCode = resposta.Item1;
                            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            contexto.Response.Close();
                        }
                    });
                    executar(dominio);
                }
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
            }
        }

        /// <summary>A port of 127.0.0.1 free at the time of the call.</summary>
        internal static int PortaLivre()
        {
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            var porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            return porta;
        }

        /// <summary>The setting <c>chave</c> as a line of appSettings.</summary>
        internal static string Configuracao(string chave, string valor) => $"<add key=\"{chave}\" value=\"{valor}\" />";
    }
}
