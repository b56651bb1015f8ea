using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Servico;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The service-invoice provider's client against a small HTTP server on 127.0.0.1: the setting
    /// UrlApiTecnoSpeedTeste points it there, in an application domain of its own (a domain reads
    /// its configuration once).
    /// </summary>
    public class ServicoTecnoSpeedTestes
    {
        public class Executor : MarshalByRefObject
        {
            public string Emitir()
            {
                var retorno = new ServicoTecnoSpeedRequisicoes().Emitir(new ServicoDTo());
                return retorno.Sucesso + " " + retorno.Dados;
            }
        }

        [Fact]
        public void Emitir_EnviaOServicoAoProvedorDeTesteEDevolveASuaResposta()
        {
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            var porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, $"<configuration><appSettings><add key=\"UrlApiTecnoSpeedTeste\" value=\"http://127.0.0.1:{porta}/api\" /></appSettings></configuration>");
            var dominio = AppDomain.CreateDomain("TecnoSpeed", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = arquivo });
            try
            {
                using (var servidor = new HttpListener())
                {
                    servidor.Prefixes.Add($"http://127.0.0.1:{porta}/");
                    servidor.Start();
                    var recebido = Task.Run(() =>
                    {
                        var contexto = servidor.GetContext();
                        var pedido = contexto.Request.HttpMethod + " " + contexto.Request.Url.AbsolutePath + " " + contexto.Request.Headers["x-api-key"];
                        var resposta = Encoding.UTF8.GetBytes("{\"id\":\"S1\"}");
                        contexto.Response.StatusCode = 200;
                        contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                        contexto.Response.Close();
                        return pedido;
                    });

                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);
                    var retorno = executor.Emitir();

                    Assert.Equal("POST /api/nfse/servico <TECNOSPEED_TOKEN>", recebido.Result);
                    Assert.Equal("True {\"id\":\"S1\"}", retorno);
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
