/*
 * Tests the Loja Integrada API client by running it in a separate application domain whose
 * configuration points it at a local HttpListener. The tests then check the requests that listener
 * recorded and what the client returned or threw. ServidorTeste is the class fixture shared by the
 * tests: Responder clears the recorded requests and sets the scripted replies, and Executar sends
 * a lambda into the other domain through Executor. Executor serializes the lambda's result to
 * JSON, or reports the exception's type, message and Erro code, and Executar rebuilds that
 * exception on this side. Responder has to run before a request reaches the listener, because
 * `_respostas` starts null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Newtonsoft.Json;
using Xunit;

namespace Mivorio.Empresarial.Tests.Ecommerce
{
    /// <summary>
    /// The Loja Integrada client against a small HTTP server on 127.0.0.1; the setting
    /// UrlApiLojaIntegrada points the client at it.
    /// </summary>
    public class LojaIntegradaTestes : IClassFixture<LojaIntegradaTestes.ServidorTeste>
    {
        /// <summary>
        /// One request as the listener saw it: HTTP method, URL path without the query, query
        /// string parameters and body text.
        /// </summary>
        internal class Requisicao
        {
            public string Metodo, Caminho, Corpo;
            public NameValueCollection Consulta;
        }

        /// <summary>
        /// The client runs in an application domain of its own, whose configuration file points
        /// UrlApiLojaIntegrada at this server (a domain reads its configuration once). Each request
        /// is answered with the next (status, body) pair given to Responder, the last one repeating.
        /// </summary>
        public sealed class ServidorTeste : IDisposable
        {
            private readonly HttpListener _ouvinte = new HttpListener();
            /// <summary>
            /// The domain the client runs in, created with `_arquivo` as its configuration file and
            /// unloaded in Dispose.
            /// </summary>
            private readonly AppDomain _dominio;
            private readonly string _arquivo;
            private readonly Executor _executor;
            /// <summary>
            /// The scripted (status, body) replies, replaced by each Responder call.
            /// </summary>
            private Tuple<int, string>[] _respostas;
            /// <summary>
            /// Appended by the listener loop in arrival order; tests read it after Executar
            /// returns.
            /// </summary>
            internal readonly List<Requisicao> Requisicoes = new List<Requisicao>();

            public ServidorTeste()
            {
                int porta = ServidorHttpTeste.PortaLivre();
                _arquivo = Path.GetTempFileName();
                // The base URL ends in /v1, which is why the tests expect paths such as
                // /v1/pedido/55/.
                File.WriteAllText(_arquivo, $"<configuration><appSettings><add key=\"UrlApiLojaIntegrada\" value=\"http://127.0.0.1:{porta}/v1\" /></appSettings></configuration>");
                // ApplicationBase is the current directory, so the new domain loads the test and
                // client assemblies from the same place.
                _dominio = AppDomain.CreateDomain("LojaIntegrada", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _arquivo });
                // Executor derives from MarshalByRefObject, so this is a proxy and its calls run
                // inside the client's domain.
                _executor = (Executor)_dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);
                _ouvinte.Prefixes.Add($"http://127.0.0.1:{porta}/");
                _ouvinte.Start();
                Task.Run(() =>
                {
                    while (_ouvinte.IsListening)
                    {
                        HttpListenerContext contexto;
                        // GetContext throws once Dispose closes the listener, and that ends the
                        // loop.
                        try { contexto = _ouvinte.GetContext(); } catch { return; }
                        // The body is read in full before replying; a request with no body records
                        // "", which the GET test asserts.
                        using (var leitor = new StreamReader(contexto.Request.InputStream))
                            Requisicoes.Add(new Requisicao
                            {
                                Metodo = contexto.Request.HttpMethod,
                                Caminho = contexto.Request.Url.AbsolutePath,
                                Consulta = contexto.Request.QueryString,
                                Corpo = leitor.ReadToEnd()
                            });
                        // Count already includes this request, so request n gets reply n-1, and
                        // the last reply is reused once the replies run out. Example: with two
                        // replies, request 1 gets index 0, request 2 gets index 1, and request 3
                        // gets Min(3, 2) - 1 = 1.
                        var resposta = _respostas[Math.Min(Requisicoes.Count, _respostas.Length) - 1];
                        var bytes = Encoding.UTF8.GetBytes(resposta.Item2);
                        contexto.Response.StatusCode = resposta.Item1;
                        // The content type is JSON even when the body is not, as in the plain-text
                        // 500 case.
                        contexto.Response.ContentType = "application/json";
                        contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        contexto.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Clearing the shared list lets each test use Single() or First() on its own requests
            /// only; it returns this so a call can follow directly.
            /// </summary>
            internal ServidorTeste Responder(params Tuple<int, string>[] respostas)
            {
                Requisicoes.Clear();
                _respostas = respostas;
                return this;
            }

            /// <summary>
            /// Runs the operation in the client's domain; its result comes back as JSON and its
            /// exception as the same exception type.
            /// </summary>
            internal T Executar<T>(Func<IntegradorApi, T> operacao)
            {
                // The result crosses the domain boundary as a serializable Resultado, not as a
                // live object.
                var resultado = _executor.Executar(operacao);
                // Only ExcecaoEcommerce keeps its Erro code; ApiLojaIntegradaExcecao is rebuilt
                // from the message alone, and any other type becomes a plain Exception whose
                // message starts with the type name.
                if (resultado.Excecao == typeof(ExcecaoEcommerce).FullName)
                    throw new ExcecaoEcommerce(resultado.Erro, resultado.Mensagem);
                if (resultado.Excecao == typeof(ApiLojaIntegradaExcecao).FullName)
                    throw new ApiLojaIntegradaExcecao(new ErroLojaIntegrada { Mensagem = resultado.Mensagem });
                if (resultado.Excecao != null)
                    throw new Exception(resultado.Excecao + ": " + resultado.Mensagem);
                // The client's result comes back through Newtonsoft JSON, so the asserted
                // properties must survive a serialize and deserialize round trip.
                return JsonConvert.DeserializeObject<T>(resultado.Json);
            }

            public void Dispose()
            {
                // The listener closes first, so the loop exits before the domain is unloaded and
                // the temporary configuration file is deleted.
                _ouvinte.Close();
                AppDomain.Unload(_dominio);
                File.Delete(_arquivo);
            }
        }

        /// <summary>
        /// Marked Serializable so it is copied by value out of the client's domain; Excecao is null
        /// when the operation succeeded.
        /// </summary>
        [Serializable]
        public class Resultado
        {
            public string Json, Excecao, Mensagem;
            /// <summary>
            /// It is 0 when the exception was not an ExcecaoEcommerce.
            /// </summary>
            public Erro Erro;
        }

        public class Executor : MarshalByRefObject
        {
            public Resultado Executar<T>(Func<IntegradorApi, T> operacao)
            {
                try
                {
                    // A new integrator is built inside the client's domain on every call, so it
                    // reads that domain's UrlApiLojaIntegrada.
                    return new Resultado { Json = JsonConvert.SerializeObject(operacao(CriarIntegrador())) };
                }
                catch (Exception erro)
                {
                    return new Resultado { Excecao = erro.GetType().FullName, Mensagem = erro.Message, Erro = (erro as ExcecaoEcommerce)?.Erro ?? 0 };
                }
            }
        }

        /// <summary>
        /// The one ServidorTeste xUnit gives every test in this class; its replies and recorded
        /// requests are shared state.
        /// </summary>
        private readonly ServidorTeste _servidor;

        public LojaIntegradaTestes(ServidorTeste servidor) => _servidor = servidor;

        /// <summary>
        /// The tests expect the ApiKey value as chave_api and the ApiToken value as chave_aplicacao
        /// in the query string, and as account_key and access_key in the invoice form.
        /// </summary>
        public static IntegradorApi CriarIntegrador() => new IntegradorApi(TipoIntegrador.LojaIntegrada, new List<ChaveApi>
        {
            new ChaveApi { Chave = "chave-api", Tipo = TipoChave.ApiKey },
            new ChaveApi { Chave = "chave-app", Tipo = TipoChave.ApiToken },
            new ChaveApi { Chave = "chave-nota", Tipo = TipoChave.ApiTokenNota }
        });

        [Fact]
        public void AlterarSituacao_EnviaPutComCodigoEMapeiaResposta()
        {
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"id\": 8, \"codigo\": \"pedido_cancelado\", \"nome\": \"Pedido Cancelado\", \"cancelado\": true, \"final\": true}"));
            // The client is expected to send the situation code as a JSON body and map id to
            // CodigoExterno.
            var situacao = servidor.Executar(api => api.OperacoesPedido.AlterarSituacao(1234, "pedido_cancelado"));

            var requisicao = servidor.Requisicoes.Single();
            Assert.Equal("PUT", requisicao.Metodo);
            Assert.Equal("/v1/situacao/pedido/1234", requisicao.Caminho);
            Assert.Equal("chave-app", requisicao.Consulta["chave_aplicacao"]);
            Assert.Equal("chave-api", requisicao.Consulta["chave_api"]);
            Assert.Equal("{\"codigo\":\"pedido_cancelado\"}", requisicao.Corpo);
            Assert.True(situacao.Cancelado);
            Assert.True(situacao.Final);
            Assert.Equal(8, situacao.CodigoExterno);
            Assert.Equal("Pedido Cancelado", situacao.Nome);
        }

        [Fact]
        public void CadastrarCategoria_EnviaCaminhosDaApiELeCodigosDeVolta()
        {
            var servidor = _servidor.Responder(Tuple.Create(201, "{\"id\": 30, \"nome\": \"Camisetas\", \"categoria_pai\": \"/api/v1/categoria/12\", \"seo\": \"/api/v1/seo/7\"}"));
            // The parent and SEO numbers 12 and 7 should go out as API resource paths and be read
            // back as numbers from the reply.
            var categoria = servidor.Executar(api => api.OperacoesCategoria.Cadastrar(new Categoria { Nome = "Camisetas", CodigoExternoPai = 12, CodigoExternoSEO = 7 }));

            var requisicao = servidor.Requisicoes.Single();
            Assert.Equal("POST", requisicao.Metodo);
            Assert.Equal("/v1/categoria", requisicao.Caminho);
            var corpo = JsonConvert.DeserializeObject<Dictionary<string, object>>(requisicao.Corpo);
            Assert.Equal("/api/v1/categoria/12", corpo["categoria_pai"]);
            Assert.Equal("/api/v1/seo/7", corpo["seo"]);
            // A new category must not carry an id in the body.
            Assert.False(corpo.ContainsKey("id"));
            Assert.Equal(30, categoria.CodigoExterno);
            Assert.Equal(12, categoria.CodigoExternoPai);
            Assert.Equal(7, categoria.CodigoExternoSEO);
        }

        [Fact]
        public void ListarMultiplos_PercorrePaginasDeVinteEFiltraSituacao()
        {
            var pedido = "{\"numero\": 55, \"cliente\": \"/api/v1/cliente/77\", \"valor_total\": \"10.50\", \"situacao\": {\"id\": 4, \"codigo\": \"pedido_pago\"}}";
            // A page holding exactly the limit of 20 objects makes the client ask for the next
            // page; the one-object page that follows ends the listing.
            var paginaCheia = "{\"meta\": {}, \"objects\": [" + string.Join(",", Enumerable.Repeat(pedido, 20)) + "]}";
            var ultimaPagina = "{\"meta\": {}, \"objects\": [" + pedido + "]}";
            var servidor = _servidor.Responder(Tuple.Create(200, paginaCheia), Tuple.Create(200, ultimaPagina));
            // "20" is the page limit and 4 the situation filter, which every page request must
            // carry as situacao_id.
            var pedidos = servidor.Executar(api => api.OperacoesPedido.ListarMultiplos("20", 4));

            // 20 orders from the first page plus 1 from the second.
            Assert.Equal(21, pedidos.Count);
            Assert.Equal(new[] { "0", "20" }, servidor.Requisicoes.Select(x => x.Consulta["offset"]));
            Assert.All(servidor.Requisicoes, x => Assert.Equal("/v1/pedido/search/", x.Caminho));
            Assert.All(servidor.Requisicoes, x => Assert.Equal("4", x.Consulta["situacao_id"]));
            // The customer arrives as a path, /api/v1/cliente/77, and the client is expected to
            // read 77 from it.
            Assert.Equal(77, pedidos[0].Cliente.CodigoExterno);
            Assert.Equal(55, pedidos[0].Numero);
            Assert.Equal(10.50m, pedidos[0].ValorTotal);
        }

        [Fact]
        public void ListarUnicoPedido_BuscaSemCorpoEMapeiaClienteEItens()
        {
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"numero\": 55, \"valor_total\": \"10.50\", \"cliente\": {\"id\": 77, \"nome\": \"Maria\", \"sexo\": \"f\", \"tipo\": \"PJ\"}, "
                + "\"itens\": [{\"id\": 9, \"produto\": \"/api/v1/produto/40\", \"quantidade\": \"2.000\", \"preco_venda\": \"5.00\", \"tipo\": \"normal\"}], \"envios\": [], \"pagamentos\": []}"));
            var pedido = servidor.Executar(api => api.OperacoesPedido.ListarUnico(55));

            var requisicao = servidor.Requisicoes.Single();
            Assert.Equal("GET", requisicao.Metodo);
            Assert.Equal("/v1/pedido/55/", requisicao.Caminho);
            Assert.Equal("", requisicao.Corpo);
            Assert.Equal(55, pedido.Numero);
            Assert.Equal("Maria", pedido.Cliente.Nome);
            Assert.Equal(TipoSexo.Feminino, pedido.Cliente.Sexo);
            Assert.Equal(TipoPessoa.Juridica, pedido.Cliente.TipoPessoa);
            var item = pedido.Itens.Single();
            Assert.Equal(40, item.Codigo);
            Assert.Equal(2m, item.Quantidade);
            Assert.Equal(TipoProduto.Normal, item.TipoProduto);
        }

        [Fact]
        public void ListarMultiplos_AvancaPeloLimiteInformado()
        {
            var pedido = "{\"numero\": 55, \"cliente\": \"/api/v1/cliente/77\", \"valor_total\": \"10.50\", \"situacao\": {\"id\": 4, \"codigo\": \"pedido_pago\"}}";
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"meta\": {}, \"objects\": [" + string.Join(",", Enumerable.Repeat(pedido, 5)) + "]}"),
                Tuple.Create(200, "{\"meta\": {}, \"objects\": [" + pedido + "," + pedido + "]}"));
            // With limit 5, a full page of 5 leads to offset 5, and the page of 2 ends it: 5 + 2 =
            // 7 orders.
            var pedidos = servidor.Executar(api => api.OperacoesPedido.ListarMultiplos("5"));

            Assert.Equal(7, pedidos.Count);
            Assert.Equal(new[] { "0", "5" }, servidor.Requisicoes.Select(x => x.Consulta["offset"]));
        }

        [Fact]
        public void ListarUnicoPedido_LeOCodigoDoPedidoNoItem()
        {
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"numero\": 55, \"valor_total\": \"10.50\", \"cliente\": {\"id\": 77, \"nome\": \"Maria\", \"sexo\": \"f\", \"tipo\": \"PJ\"}, "
                + "\"itens\": [{\"id\": 9, \"pedido\": \"/api/v1/pedido/55\", \"produto\": \"/api/v1/produto/40\", \"quantidade\": \"2.000\", \"preco_venda\": \"5.00\", \"tipo\": \"normal\"}], \"envios\": [], \"pagamentos\": []}"));

            // The order number comes from the item's "pedido" path.
            Assert.Equal(55, servidor.Executar(api => api.OperacoesPedido.ListarUnico(55)).Itens.Single().CodigoExternoPedido);
        }

        [Fact]
        public void ListarUnicoPedido_MantemOsZerosAEsquerdaDoCep()
        {
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"numero\": 55, \"valor_total\": \"10.50\", \"endereco_entrega\": {\"cep\": \"01310100\", \"cidade\": \"Sao Paulo\"}, \"itens\": [], \"envios\": [], \"pagamentos\": []}"));

            // The CEP 01310100 must keep its leading zero, which a numeric conversion would drop.
            Assert.Equal("01310100", servidor.Executar(api => api.OperacoesPedido.ListarUnico(55)).EnderecoEntrega.CEP.ToString());
        }

        /// <summary>
        /// A property rather than a field, so each access builds a new NotaFiscal.
        /// </summary>
        private static NotaFiscal Nota => new NotaFiscal { CodigoPedido = "1234", Numero = 987, NumeroSerie = 1, DataNota = new DateTime(2020, 1, 5, 14, 30, 0) };

        [Fact]
        public void InserirNotaFiscal_EnviaFormularioERecusaRespostaDeErro()
        {
            // The first call gets 200 and succeeds; the second gets 400 with a msg field, which
            // must surface as ApiLojaIntegradaExcecao.
            var servidor = _servidor.Responder(Tuple.Create(200, "{}"), Tuple.Create(400, "{\"msg\": \"Nota fiscal ja cadastrada\"}"));
            Assert.True(servidor.Executar(api => api.OperacoesPedido.InserirNotaFiscal(Nota)));
            var erro = Assert.Throws<ApiLojaIntegradaExcecao>(() => servidor.Executar(api => api.OperacoesPedido.InserirNotaFiscal(Nota)));

            Assert.Equal("Nota fiscal ja cadastrada", erro.Message);
            var requisicao = servidor.Requisicoes.First();
            Assert.Equal("POST", requisicao.Metodo);
            Assert.Equal("/v1/integration/pedido/nf", requisicao.Caminho);
            // '+' becomes a space before unescaping, so "date=2020-01-05 14:30:00" matches the
            // form-encoded value.
            var formulario = Uri.UnescapeDataString(requisicao.Corpo.Replace('+', ' ')).Split('&');
            foreach (var campo in new[] { "account_key=chave-api", "access_key=chave-app", "sale_number=1234", "invoice_number=987", "serie=1", "date=2020-01-05 14:30:00" })
                Assert.Contains(campo, formulario);
        }

        [Theory]
        [InlineData(400, "{\"error\": {\"nome\": [\"Campo obrigatorio\"]}}", Erro.OutraExcecao, "nome: Campo obrigatorio")]
        [InlineData(500, "Sorry, this request could not be processed. Please try again later", Erro.ErroInternoApiOuDadosErrados, "Erro interno ecommerce, dados errados e/ou codigo inválido!")]
        public void RespostaDeErro_ViraExcecaoEcommerce(int status, string corpo, Erro erroEsperado, string mensagemEsperada)
        {
            _servidor.Responder(Tuple.Create(status, corpo));
            var erro = Assert.Throws<ExcecaoEcommerce>(() => _servidor.Executar(api => api.OperacoesPedido.AlterarSituacao(1, "pedido_pago")));

            Assert.Equal(erroEsperado, erro.Erro);
            Assert.Equal(mensagemEsperada, erro.Message);
        }

        [Fact]
        public void OperacoesAtribuidas_SaoAsUsadasNasRequisicoes()
        {
            var servidor = _servidor.Responder(Tuple.Create(200, "{\"id\": 4, \"codigo\": \"pedido_pago\", \"nome\": \"Pedido Pago\"}"));
            // The replacement operations come from a second integrator with other keys, and the
            // request must use those keys instead of the ones the first integrator was built with.
            servidor.Executar(api =>
            {
                api.OperacoesPedido = new IntegradorApi(TipoIntegrador.LojaIntegrada, new List<ChaveApi>
                {
                    new ChaveApi { Chave = "outra-api", Tipo = TipoChave.ApiKey },
                    new ChaveApi { Chave = "outra-app", Tipo = TipoChave.ApiToken },
                    new ChaveApi { Chave = "outra-nota", Tipo = TipoChave.ApiTokenNota }
                }).OperacoesPedido;
                return api.OperacoesPedido.AlterarSituacao(1, "pedido_pago");
            });

            Assert.Equal("outra-api", servidor.Requisicoes.Single().Consulta["chave_api"]);
        }

        [Fact]
        public void ChaveFaltando_RecusaIntegrador()
        {
            // Built directly in the test domain, with no server call: leaving out the ApiTokenNota
            // key must fail in the constructor.
            var erro = Assert.Throws<ExcecaoEcommerce>(() => new IntegradorApi(TipoIntegrador.LojaIntegrada, new List<ChaveApi>
            {
                new ChaveApi { Chave = "chave-api", Tipo = TipoChave.ApiKey },
                new ChaveApi { Chave = "chave-app", Tipo = TipoChave.ApiToken }
            }));

            Assert.Equal(Erro.FaltaChavesDaApi, erro.Erro);
        }
    }
}
