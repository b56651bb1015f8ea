/*
 * Exercises DeskManagerServico against one local HTTP server that answers for both configured
 * APIs. Each test starts ServidorHttpTeste with UrlApiBigData and UrlApiDeskManager set to
 * /bigdata and /desk on the same port. The server answers by path and records or captures what
 * arrives. An Executor created in the domain it hands over runs the service. Its methods return
 * "Url|Erro" strings, which the tests check along with the recorded requests or captured
 * registration bodies.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Negocios.Integracoes.DeskManager;
using Mivorio.Empresarial.Tests.Repositorio;
using Newtonsoft.Json.Linq;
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
        /// Deriving from MarshalByRefObject makes each call run in the other domain through a
        /// proxy.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            /// <summary>
            /// Built with no repository, since only the route lookup runs.
            /// </summary>
            public string Rota(string email)
            {
                var retorno = new DeskManagerServico(null).ObterRotaAtendimento(email);
                // Joining with "|" lets one string cross the domain. A null part concatenates as
                // empty, so a success reads "url|".
                return retorno.Url + "|" + retorno.Erro;
            }

            public string Cadastrar(int codigo, string email)
            {
                // Uses a repository on the test database, where CriarTabela stored the
                // configuration and users. For code 7 the name sent is "USUARIO 7".
                var retorno = new DeskManagerServico(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL))
                    .ExecutarDeskManager(new Usuario { Codigo = codigo, NomeUsuario = "USUARIO " + codigo, Email = email });
                return retorno.Url + "|" + retorno.Erro;
            }
        }

        [Fact]
        public void RotaDeAtendimentoUsaAsChavesDoBigDataEOTokenDoDeskManager()
        {
            var pedidos = new List<string>();
            // Answers by exact path. The dictionary indexer throws KeyNotFoundException for any
            // path not listed.
            var respostas = new Dictionary<string, string>
            {
                ["/bigdata/dadosgenericos/chaveambientedeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveambientedeskmanager\",\"Valor\":\"AMB\"}]}",
                ["/bigdata/dadosgenericos/chaveoperadordeskmanager"] = "{\"Dados\":[{\"Chave\":\"chaveoperadordeskmanager\",\"Valor\":\"OPE\"}]}",
                ["/desk/Login/autenticar"] = "\"TOKEN1\"",
                ["/desk/Usuarios/rota"] = "{\"Url\":\"http://atendimento/ana\"}",
            };
            // Both base URLs point at the same port and differ only in their prefix.
            ServidorHttpTeste.Executar(porta =>
                    ServidorHttpTeste.Configuracao("UrlApiBigData", $"http://127.0.0.1:{porta}/bigdata") +
                    ServidorHttpTeste.Configuracao("UrlApiDeskManager", $"http://127.0.0.1:{porta}/desk"),
                (pedido, corpo) =>
                {
                    // A missing Authorization header reads as null and adds nothing. Requests
                    // without it are recorded with two spaces before the empty body.
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + corpo);
                    return Tuple.Create(200, respostas[pedido.Url.AbsolutePath]);
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    var rota = executor.Rota("ana@exemplo.com");
                    // The count is taken between the two calls so that the requests of each call
                    // can be told apart.
                    var quantidadeComEmail = pedidos.Count;
                    var semEmail = executor.Rota("");

                    Assert.Equal("http://atendimento/ana|", rota);
                    // The order is required: environment key, operator key, then login with the
                    // operator key as Authorization and the environment key as PublicKey, then the
                    // route with the returned token.
                    Assert.Equal(new[]
                    {
                        "GET /bigdata/dadosgenericos/chaveambientedeskmanager  ",
                        "GET /bigdata/dadosgenericos/chaveoperadordeskmanager  ",
                        "POST /desk/Login/autenticar OPE {\"PublicKey\":\"AMB\"}",
                        "POST /desk/Usuarios/rota TOKEN1 {\"Email\":\"ana@exemplo.com\"}",
                    }, pedidos.GetRange(0, quantidadeComEmail));
                    // With an empty e-mail there is no route, and Erro carries the message.
                    Assert.Equal("|DeskManager - Erro ao Obter a Rota de Antendimento!", semEmail);
                    // The empty e-mail still makes exactly two more requests.
                    Assert.Equal(quantidadeComEmail + 2, pedidos.Count);
                });
        }

        [Fact]
        public void CadaUsuarioCadastradoNoDeskManagerRecebeUmaSenhaPropria()
        {
            // The configuration row's CD_ID_MIVORIO holds "000123" enciphered with
            // CriptografiaServico.
            RepositoriosDapperTestes.CriarTabela<ConfiguracaoPersonalizacao>("TBL_CONFIGURACOES_PERSONALIZACAO",
                $"INSERT INTO TBL_CONFIGURACOES_PERSONALIZACAO (CD_ID, CD_ID_MIVORIO) VALUES (1, '{new CriptografiaServico().Cifra("000123")}')");
            RepositoriosDapperTestes.CriarTabela<Usuario>("TBL_USUARIOS",
                "INSERT INTO TBL_USUARIOS (CD_CODUSUARIO, DS_LOGIN) VALUES (7, 'ana'), (8, 'bia')");
            // The TUsuario objects posted to /desk/Usuarios, in the order they arrive.
            var cadastros = new List<JToken>();
            ServidorHttpTeste.Executar(porta =>
                    ServidorHttpTeste.Configuracao("UrlApiBigData", $"http://127.0.0.1:{porta}/bigdata") +
                    ServidorHttpTeste.Configuracao("UrlApiDeskManager", $"http://127.0.0.1:{porta}/desk"),
                (pedido, corpo) =>
                {
                    switch (pedido.Url.AbsolutePath)
                    {
                        case "/desk/Login/autenticar": return Tuple.Create(200, "\"TOKEN1\"");
                        // The client list's key, 42, must come back as the registration's
                        // CodCliente.
                        case "/desk/Clientes/lista": return Tuple.Create(200, "{\"root\":[{\"Chave\":42}]}");
                        // An empty user list means neither user exists yet, so both get
                        // registered.
                        case "/desk/Usuarios/lista": return Tuple.Create(200, "{\"root\":[]}");
                        case "/desk/Usuarios/rota": return Tuple.Create(200, "{\"Url\":\"http://atendimento\"}");
                        case "/desk/Usuarios":
                            cadastros.Add(JObject.Parse(corpo)["TUsuario"]);
                            // The reply is a bare number: 55 for the first registration, 56 for
                            // the second.
                            return Tuple.Create(200, (54 + cadastros.Count).ToString());
                        // Every other path, including the BigData key lookups, gets the value
                        // "CHAVE".
                        default: return Tuple.Create(200, "{\"Dados\":[{\"Valor\":\"CHAVE\"}]}");
                    }
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    Assert.Equal("http://atendimento|", executor.Cadastrar(7, "ana@exemplo.com"));
                    Assert.Equal("http://atendimento|", executor.Cadastrar(8, "bia@exemplo.com"));
                });

            // One registration per Cadastrar call.
            Assert.Equal(2, cadastros.Count);
            Assert.Equal("42", (string)cadastros[0]["CodCliente"]);
            // Each body confirms its own password.
            Assert.Equal((string)cadastros[0]["Senha"], (string)cadastros[0]["ConfirmaSenha"]);
            Assert.Equal((string)cadastros[1]["Senha"], (string)cadastros[1]["ConfirmaSenha"]);
            // The two users must not share a password.
            Assert.NotEqual((string)cadastros[0]["Senha"], (string)cadastros[1]["Senha"]);
        }
    }
}
