/*
 * Registers customer 1 with the service-invoice provider in a separate domain against a local HTTP
 * server. Executar recreates the country, state, city and entity tables with one row each. It logs
 * every request as "METHOD path" plus its body and answers through the responder the test gives.
 * If the provider answers the GET lookup by CNPJ with 404, a POST follows with the database fields
 * mapped into the JSON body. If every request gets a 400, the error message and field are returned
 * and no POST is made.
 */
using System;
using System.Collections.Generic;
using IntegradorTerceiroDocFiscal.Enums;
using IntegradorTerceiroDocFiscal.Requisicoes.Tomador;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// A customer sent to the service-invoice provider: read from the database (PostgreSQL stand-in,
    /// tables made from their mappings) and sent to a small HTTP server on 127.0.0.1, which the
    /// setting UrlApiTecnoSpeedTeste points at, in an application domain of its own.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class TomadorTecnoSpeedTestes
    {
        /// <summary>
        /// DisableParallelization keeps this collection from running alongside any other;
        /// PluggToProdutoTestes joins the same collection, so the two classes also run one after
        /// the other.
        /// </summary>
        [CollectionDefinition(nameof(TomadorTecnoSpeedTestes), DisableParallelization = true)]
        public class Colecao
        {
        }

        public class Executor : MarshalByRefObject
        {
            /// <summary>
            /// Catches every exception and returns its message, so a rejection reaches the test as
            /// the string "erro: ...".
            /// </summary>
            public string Cadastrar(int codigoCliente)
            {
                try
                {
                    // Set inside this domain, because the setting made in Executar belongs to the
                    // test's domain only.
                    DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                    using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                        new TomadorTecnoSpeedRequisicoes(contexto, AmbienteEnum.Teste).CadastrarTomador(codigoCliente);
                    return "ok";
                }
                catch (Exception erro)
                {
                    return "erro: " + erro.Message;
                }
            }
        }

        private static List<Tuple<string, string>> Executar(Func<string, Tuple<int, string>> responder, out string retorno)
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new Pais { Codigo = 1058, DescricaoPais = "BRASIL", CodigoBacen = "1058", Ativo = true });
            BancoTeste.RecriarTabela(new Estado { Codigo = 42, Uf = "SC", CodigoIbge = 42, CodigoPais = 1058 });
            BancoTeste.RecriarTabela(new Cidade { Codigo = 7, Nome = "FLORIANOPOLIS", Uf = "SC", CodigoEstado = 42, CodigoRais = 4205407 });
            // The only entity row, which Cadastrar(1) is expected to find; its formatted CEP and
            // CNPJ are expected to be sent without punctuation.
            BancoTeste.RecriarTabela(new Entidade
            {
                Nome = "MERCADO EXEMPLO LTDA", NumeroCPFCNPJ = "11.222.333/0001-81", NumeroCPFCNPJSemFormatacao = "11222333000181",
                CodigoCidade = 7, CEP = "88010-000", Endereco = "RUA DAS FLORES", Bairro = "CENTRO", NumeroEndereco = 100,
                Email = "fiscal@exemplo.com", CelularDdd = "48", Celular = "999990000", NumeroIndicadorInscricaoEstadual = 3
            });

            var pedidos = new List<Tuple<string, string>>();
            string resultado = null;
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiTecnoSpeedTeste", $"http://127.0.0.1:{porta}/api"),
                (pedido, corpo) =>
                {
                    var caminho = pedido.HttpMethod + " " + pedido.Url.AbsolutePath;
                    pedidos.Add(Tuple.Create(caminho, corpo));
                    // The responder sees only "METHOD path", so it can vary the reply by method,
                    // for example GET versus POST.
                    return responder(caminho);
                },
                dominio => resultado = ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Cadastrar(1));
            retorno = resultado;
            return pedidos;
        }

        [Fact]
        public void TomadorQueOProvedorNaoTemECadastradoComOsDadosDoBanco()
        {
            // GET gets 404, so the customer is treated as unknown and registered; the POST gets
            // 200 with an empty body.
            var pedidos = Executar(pedido => pedido.StartsWith("GET") ? Tuple.Create(404, "{}") : Tuple.Create(200, "{}"), out var retorno);

            Assert.Equal("ok", retorno);
            Assert.Equal(new[] { "GET /api/nfse/tomador/11222333000181", "POST /api/nfse/tomador" }, pedidos.ConvertAll(x => x.Item1));
            var tomador = JObject.Parse(pedidos[1].Item2);
            Assert.Equal("11222333000181", (string)tomador["cpfCnpj"]);
            Assert.Equal("MERCADO EXEMPLO LTDA", (string)tomador["razaoSocial"]);
            // The entity stores indicator 3, and the body is expected to carry 9.
            Assert.Equal(9, (int)tomador["indicadorInscricaoEstadual"]);
            // The CEP stored as 88010-000 is sent as digits only.
            Assert.Equal("88010000", (string)tomador["endereco"]["cep"]);
            // The city code sent is the city's CodigoRais, not its own code 7.
            Assert.Equal("4205407", (string)tomador["endereco"]["codigoCidade"]);
            Assert.Equal("FLORIANOPOLIS", (string)tomador["endereco"]["descricaoCidade"]);
            Assert.Equal("SC", (string)tomador["endereco"]["estado"]);
            // The country code comes from the country's CodigoBacen.
            Assert.Equal("1058", (string)tomador["endereco"]["codigoPais"]);
            Assert.Equal("48", (string)tomador["telefone"]["ddd"]);
        }

        [Fact]
        public void RecusaDoProvedorTrazASuaMensagemEOsCampos()
        {
            // Every request, the first GET included, gets this 400 reply.
            var pedidos = Executar(pedido => Tuple.Create(400, "{\"error\":{\"message\":\"Falha na validação\",\"data\":{\"fields\":\"cpfCnpj\"}}}"), out var retorno);

            // The expected text is the error message, " : ", and the fields value.
            Assert.Equal("erro: Falha na validação : cpfCnpj", retorno);
            // Only the GET was sent, so a failed lookup stops before any POST.
            Assert.Single(pedidos);
        }
    }
}
