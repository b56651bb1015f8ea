using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Created inside the domain whose config points both settings at the local server.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public string Rota(string email)
            {
                var retorno = new DeskManagerServico(null).ObterRotaAtendimento(email);
                // Url and Erro are joined with "|" so one string comes back across the domain. The
                // empty side shows which one was set.
                return retorno.Url + "|" + retorno.Erro;
            }
        }

        [Fact]
        public void RotaDeAtendimentoUsaAsChavesDoBigDataEOTokenDoDeskManager()
        {
            var pedidos = new List<string>();
            var respostas = new Dictionary<string, string>
            {
                ["/bigdata/dadosgenericos/chaveambientedeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveambientedeskmanager\",\"Valor\":\"AMB\"}]}",
                ["/bigdata/dadosgenericos/chaveoperadordeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveoperadordeskmanager\",\"Valor\":\"OPE\"}]}",
                ["/desk/Login/autenticar"] = "\"TOKEN1\"",
                ["/desk/Usuarios/rota"] = "{\"Url\":\"http://atendimento/ana\"}",
            };
            ServidorHttpTeste.Executar(porta =>
                    ServidorHttpTeste.Configuracao("UrlApiBigData", $"http://127.0.0.1:{porta}/bigdata") +
                    ServidorHttpTeste.Configuracao("UrlApiDeskManager", $"http://127.0.0.1:{porta}/desk"),
                (pedido, corpo) =>
                {
                    // Records method, path, Authorization header and body. A missing header or
                    // body adds nothing, hence the double spaces in the expected GET lines.
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + corpo);
                    // A path not in the table throws inside the handler, so an unexpected request
                    // cannot pass.
                    return Tuple.Create(200, respostas[pedido.Url.AbsolutePath]);
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    var rota = executor.Rota("ana@exemplo.com");
                    // Counted before the second call so the first call's requests are compared on
                    // their own.
                    var quantidadeComEmail = pedidos.Count;
                    var semEmail = executor.Rota("");

                    Assert.Equal("http://atendimento/ana|", rota);
                    // Both BigData keys are read first. Login sends the operator key as
                    // Authorization and the environment key as PublicKey, then the route call
                    // carries the returned token.
                    Assert.Equal(new[]
                    {
                        "GET /bigdata/dadosgenericos/chaveambientedeskmanager  ",
                        "GET /bigdata/dadosgenericos/chaveoperadordeskmanager  ",
                        "POST /desk/Login/autenticar OPE {\"PublicKey\":\"AMB\"}",
                        "POST /desk/Usuarios/rota TOKEN1 {\"Email\":\"ana@exemplo.com\"}",
                    }, pedidos.GetRange(0, quantidadeComEmail));
                    // An empty email returns no Url, only this error text.
                    Assert.Equal("|DeskManager - Erro ao Obter a Rota de Antendimento!", semEmail);
                    // An empty email still makes two requests before failing; which ones is not
                    // asserted.
                    Assert.Equal(quantidadeComEmail + 2, pedidos.Count);
                });
        }
    }
}
