using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce;
using Mivorio.Empresarial.IntegracaoEcommerce.IntegracaoAutomatizada;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mivorio.Empresarial.Tests.IntegracaoEcommerce
{
    /// <summary>
    /// The e-commerce services against a Loja Integrada server on 127.0.0.1 (the setting
    /// UrlApiLojaIntegrada points at it), in a domain of their own. Their queries are T-SQL: the
    /// repository answers each with the rows the test gives for it, none unless named, or those
    /// that the PostgreSQL stand-in gives for it.
    /// </summary>
    public class ServicosIntegracaoTestes
    {
        /// <summary>
        /// Company 1, branch 2 and the three keys that every service here is built with. Static
        /// fields belong to one application domain, so the Executor running in the test domain
        /// initializes its own copy.
        /// </summary>
        private static readonly ConfiguracaoPedido Configuracao = new ConfiguracaoPedido
        {
            CodigoEmpresa = 1, CodigoFilial = 2, ChaveApi = "chave-api", ChaveAplicacao = "chave-app", ChaveApiNota = "chave-nota"
        };

        /// <summary>
        /// Deriving from MarshalByRefObject makes CreateInstanceAndUnwrap return a proxy. Its
        /// methods then run inside the other domain, and only their return values, tuples of
        /// strings, cross back.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            /// <summary>The error that ended the run, if any, and the commands other than queries that it gave.</summary>
            private static Tuple<string, string[]> Executar(Func<string, DataTable> linhas, Action executar)
            {
                // Filled by the handler while the service runs, and read only after executar
                // returns or throws.
                var comandos = new List<string>();
                // The handler has to be in place before the service starts, because every query
                // the service makes is answered by it. A statement that no branch of linhas
                // matches gets an empty DataTable from each caller here.
                ConsultasTeste.UsarConsultas(sql =>
                {
                    // The check is case-sensitive and skips leading whitespace. INSERT, UPDATE and
                    // "IF EXISTS(...)" blocks are kept, while anything starting with SELECT is
                    // treated as a query and dropped.
                    if (!sql.TrimStart().StartsWith("SELECT")) comandos.Add(sql);
                    // Kept commands still get an answer from linhas, so the service sees a result
                    // for every statement.
                    return linhas(sql);
                });
                try
                {
                    // The service runs here, inside the domain, with the handler above answering
                    // its queries.
                    executar();
                    return Tuple.Create((string)null, comandos.ToArray());
                }
                catch (Exception erro)
                {
                    // The exception comes back as its ToString text, message and stack together,
                    // along with the statements kept up to the failure. The outer Executar asserts
                    // it is null, so the text shows in the failing test.
                    return Tuple.Create(erro.ToString(), comandos.ToArray());
                }
            }

            // CD_MATERIAL_ECOMMERCE is a bigint (008's MateriaisEcommerce), read as a long.
            public Tuple<string, string[]> Ciclo() => Executar(sql =>
                sql.Contains("FROM TBL_CONFIGURACOES_PEDIDOS") ? ConsultasTeste.Linhas(new[] { "CodigoEmpresa", "CodigoFilial", "ChaveApi", "ChaveAplicacao", "ChaveApiNota" }, new object[] { 1, 2, "chave-api", "chave-app", "chave-nota" }) :
                sql.Contains("SELECT  CD_MATERIAL, CD_MATERIAL_ECOMMERCE FROM TBL_MATERIAIS_ECOMMERCE") ? ConsultasTeste.Linhas(new[] { "CD_MATERIAL", "CD_MATERIAL_ECOMMERCE" }, new object[] { 10, 4321L }) :
                sql.StartsWith("SELECT TBL_EMPRESAS.CD_EMPRESA AS Codigo,") ? ConsultasTeste.Linhas(new[] { "Codigo", "UsaControleAlmoxarifado" }, new object[] { 1, false }) :
                sql.Contains("FROM SEL_CONSULTA_ESTOQUE_KARDEX") ? ConsultasTeste.Linhas(new[] { "CodigoExterno", "CodigoExternoProduto", "CodigoProduto", "Gerenciado", "Quantidade", "QuantidadeDisponivel" }, new object[] { 77, 4321, 10, true, 6, 6 }) :
                new DataTable(),
                () => new IntegracaoAutomatizadaFilial(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9, "sessao").ExcutarIntegracoes());

            /// <summary>
            /// The " as ValorCheio," query gives three products: 10 (store price 123, 59.90), 11
            /// (124, 25.00) and 12 (125, 8.00). The "as CodigoMaterial," material query runs on the
            /// tables the test built. The "as CodigoProduto," query gives product 11 the
            /// promotional price 19.90 under promotion 8.
            /// </summary>
            public Tuple<string, string[]> Precos() => Executar(sql =>
                sql.Contains(" as ValorCheio,") ? ConsultasTeste.Linhas(new[] { "ValorCheio", "ValorCusto", "CodigoExternoProduto", "CodigoProduto" }, new object[] { 59.9m, 30m, 123, 10 }, new object[] { 25m, 10m, 124, 11 }, new object[] { 8m, 4m, 125, 12 }) :
                sql.StartsWith("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoMaterial,") ? BancoTeste.ConsultarTSql(sql) :
                sql.StartsWith("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoProduto,") ? ConsultasTeste.Linhas(new[] { "CodigoProduto", "ValorPromocional", "CodigoPromocao" }, new object[] { 11, 19.9m, 8 }) :
                new DataTable(),
                () => new ServicoPreco(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9).ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog));

            /// <summary>The price codes that the ended-promotion query gives on the PostgreSQL stand-in.</summary>
            public Tuple<string, string[]> PromocoesAcabadas()
            {
                // Gets the first column of every row the ended-promotion query returns, as text.
                var codigos = new List<string>();
                var execucao = Executar(sql =>
                {
                    // Only a query starting with this exact text, two spaces included, reaches the
                    // database. Every other query gets an empty table.
                    if (!sql.StartsWith("SELECT  CD_PRECO_ECOMMERCE as CodigoExterno")) return new DataTable();
                    // Runs on the tables the test created before the run.
                    var linhas = BancoTeste.ConsultarTSql(sql);
                    codigos.AddRange(linhas.Rows.Cast<DataRow>().Select(x => x[0].ToString()));
                    return linhas;
                },
                () => new ServicoPreco(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9).ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog));
                // The run's error is kept, but the statements are swapped for the collected price
                // codes, which is what the caller compares.
                return Tuple.Create(execucao.Item1, codigos.ToArray());
            }

            /// <summary>
            /// The order query runs on the test's tables. The "SELECT CD_PEDIDO_ECOMMERCE" query
            /// always gives one row, store order 77 as a long.
            /// </summary>
            public Tuple<string, string[]> ExportacaoPedidos() => Executar(sql =>
                sql.StartsWith("SELECT TBL_PEDIDOS.CD_PEDIDO") ? BancoTeste.ConsultarTSql(sql) :
                sql.StartsWith("SELECT CD_PEDIDO_ECOMMERCE") ? ConsultasTeste.Linhas(new[] { "CD_PEDIDO_ECOMMERCE" }, new object[] { 77L }) :
                new DataTable(),
                () =>
                {
                    // Cancellation runs first, then delivery. Both share this handler and one
                    // command list, so the test sees the statements of both.
                    new ServicoPedidoExportacaoCancelamento(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9).ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog);
                    new ServicoPedidoExportacaoEntrega(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9).ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog);
                });
        }

        /// <summary>The run and the requests that reached the server, as method, path and body.</summary>
        private static Tuple<string, string[]> Executar(Func<Executor, Tuple<string, string[]>> executar, Func<string, Tuple<int, string>> responder, List<string> pedidos)
        {
            Tuple<string, string[]> execucao = null;
            // The first lambda turns the server's port into configuration text, the second answers
            // each request, and the third works with the domain. Because the base URL ends in
            // "/v1", every path the server sees starts with "/v1/".
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiLojaIntegrada", $"http://127.0.0.1:{porta}/v1"),
                (pedido, corpo) =>
                {
                    // The body follows the path after one space even when it is empty, so a GET is
                    // recorded as "GET /v1/produto_imagem/ " with a trailing space. Corpo relies
                    // on this layout to cut out the JSON.
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + corpo);
                    // The responder gets only the path, so one answer serves every method on that
                    // path.
                    return responder(pedido.Url.AbsolutePath);
                },
                dominio => execucao = executar((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)));
            // Any exception inside the service fails the test here, showing its full text.
            Assert.Null(execucao.Item1);
            return execucao;
        }

        /// <summary>The JSON body of the one request that began with <c>inicio</c>.</summary>
        private static JObject Corpo(List<string> pedidos, string inicio) => JObject.Parse(pedidos.Single(x => x.StartsWith(inicio + " ")).Substring(inicio.Length + 1));

        /// <summary>
        /// Ciclo answers the configuration row and maps material 10 to store product 4321. It gives
        /// company 1 with UsaControleAlmoxarifado false and one kardex row for product 10 with 6
        /// available. The run must still end without error even though every other path answers
        /// 503.
        /// </summary>
        [Fact]
        public void CicloAutomatizadoPassaPelasImagensEEnviaOEstoque()
        {
            var pedidos = new List<string>();

            // The store has one picture of product 4321, new here: a png (type 1) in position 2. It is
            // unavailable for orders (the order step logs it and the cycle goes on).
            var comandos = Executar(executor => executor.Ciclo(), caminho =>
                caminho == "/v1/produto_imagem/" ? Tuple.Create(200, "{\"meta\": {\"total_count\": 1}, \"objects\": [{\"id\": 901, \"caminho\": \"produto/foto.png\", " +
                    "\"produto\": \"/api/v1/produto/4321\", \"posicao\": 2, \"principal\": false, \"mime\": \"image/png\"}]}") :
                caminho == "/v1/produto_estoque/4321" ? Tuple.Create(200, "{\"id\": 77, \"quantidade\": 6}") :
                Tuple.Create(503, "{\"error\": \"indisponivel\"}"), pedidos);

            // The trailing space means the picture search was sent with an empty body.
            Assert.Contains("GET /v1/produto_imagem/ ", pedidos);
            // The insert in its "IF EXISTS(...) ... ELSE BEGIN <insert> END", run on the PostgreSQL stand-in.
            var insercao = comandos.Item2.Single(x => x.Contains("INSERT INTO TBL_MATERIAIS_ECOMMERCE_IMAGEM"));
            // Cuts from "INSERT INTO" up to, but not including, the last "END". For example, "IF
            // EXISTS(...) ... ELSE BEGIN INSERT INTO T VALUES (1) END" becomes "INSERT INTO T
            // VALUES (1) ".
            insercao = insercao.Substring(insercao.IndexOf("INSERT INTO"), insercao.LastIndexOf("END") - insercao.IndexOf("INSERT INTO"));
            // The table is rebuilt with the columns the insert names, and the bare insert runs.
            // The one NR_TIPO_IMAGEM it stores must equal TipoImagem.PNG for the png picture.
            Assert.Equal((int)TipoImagem.PNG, BancoTeste.ConsultarTSql("DROP TABLE IF EXISTS TBL_MATERIAIS_ECOMMERCE_IMAGEM; CREATE TABLE TBL_MATERIAIS_ECOMMERCE_IMAGEM (CD_MATERIAL int, CD_ITEM int, " +
                "CD_IMAGEM_ECOMMERCE int, DS_URL_IMAGEM text, NR_TIPO_IMAGEM int, X_PRINCIPAL int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp, CD_USUARIO int, CD_USUARIOAT int); " +
                insercao + "; SELECT NR_TIPO_IMAGEM FROM TBL_MATERIAIS_ECOMMERCE_IMAGEM").Rows.Cast<DataRow>().Single()[0]);
            // The stock PUT for 4321 must carry quantidade_disponivel 6, the QuantidadeDisponivel
            // of the kardex row.
            Assert.Equal(6, (int)Corpo(pedidos, "PUT /v1/produto_estoque/4321")["quantidade_disponivel"]);
        }

        [Fact]
        public void PesquisaDeImagensDaOCodigoDaImagemNaLojaComoCodigoExterno()
        {
            // Picture 5 of product 10 is picture 901 in the store; the product is 4321 there.
            var servico = FormatterServices.GetUninitializedObject(typeof(ServicoImagemProduto));
            // GetUninitializedObject builds the service without running any constructor, so every
            // field keeps its default. The private RetornarSqlPesquisaImagens is called by
            // reflection with a null argument, only to get its SQL text.
            var sql = (string)typeof(ServicoImagemProduto).GetMethod("RetornarSqlPesquisaImagens", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(servico, new object[] { null });

            // Both tables are rebuilt with one row each, then the returned SQL runs after them.
            // Single fails unless the search gives exactly one row.
            var imagem = BancoTeste.ConsultarTSql("DROP TABLE IF EXISTS TBL_MATERIAIS_ECOMMERCE_IMAGEM, TBL_MATERIAIS_ECOMMERCE; " +
                "CREATE TABLE TBL_MATERIAIS_ECOMMERCE_IMAGEM (CD_IMAGEM int, CD_MATERIAL int, CD_IMAGEM_ECOMMERCE int, DS_URL_IMAGEM text, X_PRINCIPAL int, NR_TIPO_IMAGEM int); " +
                "INSERT INTO TBL_MATERIAIS_ECOMMERCE_IMAGEM VALUES (5, 10, 901, 'produto/foto.png', 1, 1); " +
                "CREATE TABLE TBL_MATERIAIS_ECOMMERCE (CD_MATERIAL int, CD_MATERIAL_ECOMMERCE bigint, DT_ATUALIZACAO timestamp); INSERT INTO TBL_MATERIAIS_ECOMMERCE VALUES (10, 4321, NULL); " +
                sql).Rows.Cast<DataRow>().Single();

            // CodigoExterno must be the store's picture id, CD_IMAGEM_ECOMMERCE 901, not the local
            // CD_IMAGEM 5.
            Assert.Equal("901", imagem["CodigoExterno"].ToString());
            // The store product comes from the TBL_MATERIAIS_ECOMMERCE row of material 10.
            Assert.Equal("4321", imagem["CodigoExternoProduto"].ToString());
        }

        [Fact]
        public void PromocaoDaCategoriaEDoSubgrupoVaoNoPreco()
        {
            var pedidos = new List<string>();
            // Promotion 7 is on category 20, which has product 10; product 12 is in category 21.
            BancoTeste.ConsultarTSql("DROP TABLE IF EXISTS TBL_PROMOCAO_ECOMMERCE, TBL_PROMOCAO_ECOMMERCE_ITENS, TBL_CATEGORIA_MATERIAL, TBL_MATERIAIS_CATEGORIAS, TBL_MATERIAIS; " +
                "CREATE TABLE TBL_PROMOCAO_ECOMMERCE (CD_PROMOCAO int, DT_FIM timestamp); INSERT INTO TBL_PROMOCAO_ECOMMERCE VALUES (7, CURRENT_DATE + 30); " +
                "CREATE TABLE TBL_PROMOCAO_ECOMMERCE_ITENS (CD_PROMOCAO int, CD_CATEGORIA int, VL_PROMOCIONAL numeric, PR_DESCONTO numeric); INSERT INTO TBL_PROMOCAO_ECOMMERCE_ITENS VALUES (7, 20, 49.9, NULL); " +
                "CREATE TABLE TBL_CATEGORIA_MATERIAL (CD_CATEGORIA int); INSERT INTO TBL_CATEGORIA_MATERIAL VALUES (20), (21); " +
                "CREATE TABLE TBL_MATERIAIS_CATEGORIAS (CD_MATERIAL int, CD_CATEGORIA int); INSERT INTO TBL_MATERIAIS_CATEGORIAS VALUES (10, 20), (12, 21); " +
                "CREATE TABLE TBL_MATERIAIS (CD_MATERIAL int, VL_VENDA numeric); INSERT INTO TBL_MATERIAIS VALUES (10, 59.9), (11, 25), (12, 8)");

            // Every request gets 200 with {"id": 1}, and only the kept statements are used.
            var comandos = Executar(executor => executor.Precos(), caminho => Tuple.Create(200, "{\"id\": 1}"), pedidos).Item2;

            // Product 10, store price 123, is in category 20, so promotion 7's 49.90 comes from
            // the database tables.
            Assert.Equal(49.9m, (decimal?)Corpo(pedidos, "PUT /v1/produto_preco/123")["promocional"]);
            // Store price 124 takes 19.90 from the product-promotion row given for product 11.
            Assert.Equal(19.9m, (decimal?)Corpo(pedidos, "PUT /v1/produto_preco/124")["promocional"]);
            // Product 12 is only in category 21, which no promotion covers. A missing or null
            // "promocional" converts to null.
            Assert.Null((decimal?)Corpo(pedidos, "PUT /v1/produto_preco/125")["promocional"]);
            // The promotions update must list 7 and 8 written exactly as "in(7,8,0)", spacing
            // included.
            Assert.Contains(comandos, x => x.StartsWith("UPDATE TBL_PROMOCAO_ECOMMERCE") && x.Contains("CD_PROMOCAO in(7,8,0)"));
        }

        [Fact]
        public void PromocaoAcabadaDaCategoriaDevolveSoOsPrecosDaCategoria()
        {
            // Promotion 7 on category 20 ended yesterday: product 10 (price code 310) is in it,
            // product 12 (price code 312) is in category 21. Promotions 8 (category 21) and 9
            // (subgroup 30, product 13, price code 313) still run.
            BancoTeste.ConsultarTSql("DROP TABLE IF EXISTS TBL_PROMOCAO_ECOMMERCE, TBL_PROMOCAO_ECOMMERCE_ITENS, TBL_CATEGORIA_MATERIAL, TBL_MATERIAIS_CATEGORIAS, TBL_MATERIAIS_ECOMMERCE, TBL_MATERIAIS_SUBGRUPO, TBL_MATERIAIS; " +
                "CREATE TABLE TBL_PROMOCAO_ECOMMERCE (CD_PROMOCAO int, DT_FIM timestamp, DT_INTEGRACAO timestamp); INSERT INTO TBL_PROMOCAO_ECOMMERCE VALUES (7, CURRENT_DATE - 1, CURRENT_DATE - 2), (8, CURRENT_DATE + 30, CURRENT_DATE - 2), (9, CURRENT_DATE + 30, CURRENT_DATE - 2); " +
                "CREATE TABLE TBL_PROMOCAO_ECOMMERCE_ITENS (CD_PROMOCAO int, CD_CATEGORIA int, CD_SUBGRUPO int, CD_MATERIAL int); INSERT INTO TBL_PROMOCAO_ECOMMERCE_ITENS VALUES (7, 20, NULL, NULL), (8, 21, NULL, NULL), (9, NULL, 30, NULL); " +
                "CREATE TABLE TBL_CATEGORIA_MATERIAL (CD_CATEGORIA int); INSERT INTO TBL_CATEGORIA_MATERIAL VALUES (20), (21); " +
                "CREATE TABLE TBL_MATERIAIS_CATEGORIAS (CD_MATERIAL int, CD_CATEGORIA int); INSERT INTO TBL_MATERIAIS_CATEGORIAS VALUES (10, 20), (12, 21); " +
                "CREATE TABLE TBL_MATERIAIS_ECOMMERCE (CD_MATERIAL int, CD_PRECO_ECOMMERCE int); INSERT INTO TBL_MATERIAIS_ECOMMERCE VALUES (10, 310), (12, 312), (13, 313); " +
                "CREATE TABLE TBL_MATERIAIS_SUBGRUPO (CD_SUBGRUPO int); INSERT INTO TBL_MATERIAIS_SUBGRUPO VALUES (30); CREATE TABLE TBL_MATERIAIS (CD_MATERIAL int, CD_SUBGRUPO int); INSERT INTO TBL_MATERIAIS VALUES (13, 30)");

            // Answers and requests are not checked here, only the collected price codes.
            var codigos = Executar(executor => executor.PromocoesAcabadas(), caminho => Tuple.Create(200, "{\"id\": 1}"), new List<string>()).Item2;

            // Only 310 comes back. Price 312 is in category 21, whose promotion 8 still runs, and
            // 313 is in subgroup 30 under running promotion 9.
            Assert.Equal(new[] { "310" }, codigos);
        }

        [Fact]
        public void ExportacaoCancelaPelaNotaOuPeloPedidoEMarcaOsEntregues()
        {
            var pedidos = new List<string>();
            // Status 4 is cancelled in both tables: order 31 by its invoice, order 32 by itself;
            // order 33 (status 5) is not cancelled. Store order 77 is delivered.
            BancoTeste.ConsultarTSql("DROP TABLE IF EXISTS TBL_PEDIDOS, TBL_NOTAS_FATURAMENTO, TBL_PEDIDOS_ECOMMERCE; " +
                "CREATE TABLE TBL_PEDIDOS (CD_PEDIDO bigint, CD_STATUS int); INSERT INTO TBL_PEDIDOS VALUES (31, 2), (32, 4), (33, 5); " +
                "CREATE TABLE TBL_NOTAS_FATURAMENTO (CD_PEDIDO bigint, CD_STATUS int); INSERT INTO TBL_NOTAS_FATURAMENTO VALUES (31, 4), (32, 2), (33, 2); " +
                "CREATE TABLE TBL_PEDIDOS_ECOMMERCE (CD_PEDIDO bigint, CD_SITUACAO_ECOMMERCE int); INSERT INTO TBL_PEDIDOS_ECOMMERCE VALUES (31, 4), (32, 4), (33, 4)");

            // One answer serves every path: a cancelled order with id 8.
            var comandos = Executar(executor => executor.ExportacaoPedidos(), caminho => Tuple.Create(200, "{\"id\": 8, \"codigo\": \"pedido_cancelado\", \"cancelado\": true}"), pedidos).Item2;

            // Single fails unless exactly one statement sets situation 8.
            var cancelados = comandos.Single(x => x.Contains("SET CD_SITUACAO_ECOMMERCE = 8"));
            // Reads the first "IN (...)" list, splits it on commas and sorts the parts as text, so
            // the service's order does not matter. Spaces after commas would break the match.
            // Order 33 must be absent.
            Assert.Equal(new[] { "31", "32" }, Regex.Match(cancelados, @"IN \(([^)]*)\)").Groups[1].Value.Split(',').OrderBy(x => x));
            // Store order 77, the only row of the CD_PEDIDO_ECOMMERCE query, must be set to
            // situation 14 by the delivery step.
            Assert.Contains(comandos, x => x.Contains("SET CD_SITUACAO_ECOMMERCE = 14") && x.Contains("IN (77)"));
        }
    }
}
