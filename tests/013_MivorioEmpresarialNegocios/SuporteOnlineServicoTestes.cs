/*
 * Looks up a user through SuporteOnlineServico in a separate domain against a local HTTP server.
 * Executar logs each request as its path, its Authorization header and its body. The server
 * answers any path ending in /autenticacao with token T1 and every other path with the reply the
 * test supplies. Executor returns either the service type plus the URL, or "erro: " and the
 * exception message. The tests cover three cases: type 0 comes back as SemAcesso with an empty
 * URL, type 2 keeps the portal URL, and a reply with Success false surfaces its message.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Negocios.Integracoes.Movidesk;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The online-support lookup of a user against a small HTTP server on 127.0.0.1: the setting
    /// UrlApiMivorioSuporte points it there, in an application domain of its own (a domain reads
    /// its configuration once).
    /// </summary>
    public class SuporteOnlineServicoTestes
    {
        /// <summary>
        /// Created inside the other domain and called through a proxy, so it returns only a string.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public string Buscar(string nome, string email)
            {
                // Any exception is turned into an "erro: " string, so a failure comes back as a
                // value the test can compare.
                try
                {
                    var usuario = new Empresarial.Entities.Usuarios.Usuario { NomeUsuario = nome, Email = email };
                    // The same "000123" goes to the constructor and to the lookup; the login
                    // request body is expected to carry it as MivorioId.
                    var pessoa = new SuporteOnlineServico("000123").BuscarUsuarioMivorioId(usuario, "000123");
                    return pessoa.CodigoTipoAtendimento + " [" + pessoa.Url + "]";
                }
                catch (Exception erro)
                {
                    return "erro: " + erro.Message;
                }
            }
        }

        private static List<string> Executar(string respostaUsuario, Func<Executor, string> operacao, out string retorno)
        {
            var pedidos = new List<string>();
            // Filled in by the domain callback, then copied to the out parameter once the server
            // run returns.
            string resultado = null;
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiMivorioSuporte", $"http://127.0.0.1:{porta}/api"),
                (pedido, corpo) =>
                {
                    // A request without Authorization adds nothing between the spaces, which is
                    // why the login entry expected below has two spaces before its body.
                    pedidos.Add(pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + corpo);
                    // The reply is chosen by path suffix only, so the user lookup and any other
                    // call all get respostaUsuario.
                    return Tuple.Create(200, pedido.Url.AbsolutePath.EndsWith("/autenticacao")
                        ? "{\"Success\":true,\"Data\":{\"TokenAcesso\":\"T1\",\"ExpiraEm\":\"2099-01-01T00:00:00\"}}"
                        : respostaUsuario);
                },
                dominio => resultado = operacao((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)));
            retorno = resultado;
            return pedidos;
        }

        [Fact]
        public void UsuarioSemAtendimentoLiberadoVoltaSemEnderecoDoPortal()
        {
            var pedidos = Executar("{\"Success\":true,\"Data\":{\"Nome\":\"ANA\",\"CodigoTipoAtendimento\":0,\"Url\":\"http://portal/ana\"}}",
                executor => executor.Buscar("ANA", "ana@exemplo.com"), out var retorno);

            Assert.Equal("SemAcesso []", retorno);
            Assert.Equal(2, pedidos.Count);
            // Checked as a prefix, and with no Authorization header because the login comes before
            // any token exists.
            Assert.StartsWith("/api/autenticacao  {\"MivorioId\":\"000123\"}", pedidos[0]);
            // The lookup carries the token T1 from the login as a Bearer header.
            Assert.Equal("/api/usuarios Bearer T1 {\"Nome\":\"ANA\",\"Email\":\"ana@exemplo.com\"}", pedidos[1]);
        }

        [Fact]
        public void UsuarioLiberadoMantemOEnderecoEUmaFalhaDaApiTrazASuaMensagem()
        {
            Executar("{\"Success\":true,\"Data\":{\"Nome\":\"ANA\",\"CodigoTipoAtendimento\":2,\"Url\":\"http://portal/ana\"}}",
                executor => executor.Buscar("ANA", "ana@exemplo.com"), out var liberado);
            // Every call to Executar starts its own server and domain, so this run shares nothing
            // with the one above.
            Executar("{\"Success\":false,\"Mensagens\":[\"Usuário bloqueado\"]}",
                executor => executor.Buscar("ANA", "ana@exemplo.com"), out var falha);

            Assert.Equal("SuporteTecnicoNaoEmergencial [http://portal/ana]", liberado);
            Assert.Equal("erro: Usuário bloqueado", falha);
        }
    }
}
