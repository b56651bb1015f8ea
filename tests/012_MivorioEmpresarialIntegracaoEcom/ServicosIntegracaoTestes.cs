using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    /// repository answers each with the rows the test gives for it, none unless named.
    /// </summary>
    public class ServicosIntegracaoTestes
    {
        private static readonly ConfiguracaoPedido Configuracao = new ConfiguracaoPedido
        {
            CodigoEmpresa = 1, CodigoFilial = 2, ChaveApi = "chave-api", ChaveAplicacao = "chave-app", ChaveApiNota = "chave-nota"
        };

        public class Executor : MarshalByRefObject
        {
            /// <summary>The error that ended the run, if any, and the commands other than queries that it gave.</summary>
            private static Tuple<string, string[]> Executar(Func<string, DataTable> linhas, Action executar)
            {
                var comandos = new List<string>();
                ConsultasTeste.UsarConsultas(sql =>
                {
                    if (!sql.TrimStart().StartsWith("SELECT")) comandos.Add(sql);
                    return linhas(sql);
                });
                try
                {
                    executar();
                    return Tuple.Create((string)null, comandos.ToArray());
                }
                catch (Exception erro)
                {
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

            public Tuple<string, string[]> Precos() => Executar(sql =>
                sql.Contains(" as ValorCheio,") ? ConsultasTeste.Linhas(new[] { "ValorCheio", "ValorCusto", "CodigoExternoProduto", "CodigoProduto" }, new object[] { 59.9m, 30m, 123, 10 }, new object[] { 25m, 10m, 124, 11 }) :
                sql.StartsWith("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoMaterial,") ? ConsultasTeste.Linhas(new[] { "CodigoMaterial", "ValorPromocional", "CodigoPromocao" }, new object[] { 10, 49.9m, 7 }) :
                sql.StartsWith("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoProduto,") ? ConsultasTeste.Linhas(new[] { "CodigoProduto", "ValorPromocional", "CodigoPromocao" }, new object[] { 11, 19.9m, 8 }) :
                new DataTable(),
                () => new ServicoPreco(RepositorioBaseEmpresarial.ObterInstancia, Configuracao, 9).ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog));
        }

        /// <summary>The run and the requests that reached the server, as method, path and body.</summary>
        private static Tuple<string, string[]> Executar(Func<Executor, Tuple<string, string[]>> executar, Func<string, Tuple<int, string>> responder, List<string> pedidos)
        {
            Tuple<string, string[]> execucao = null;
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiLojaIntegrada", $"http://127.0.0.1:{porta}/v1"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + corpo);
                    return responder(pedido.Url.AbsolutePath);
                },
                dominio => execucao = executar((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)));
            Assert.Null(execucao.Item1);
            return execucao;
        }

        /// <summary>The JSON body of the one request that began with <c>inicio</c>.</summary>
        private static JObject Corpo(List<string> pedidos, string inicio) => JObject.Parse(pedidos.Single(x => x.StartsWith(inicio + " ")).Substring(inicio.Length + 1));

        [Fact]
        public void CicloAutomatizadoPassaPelasImagensEEnviaOEstoque()
        {
            var pedidos = new List<string>();

            // The store has no pictures of product 4321 and is unavailable for orders (the order
            // step logs it and the cycle goes on).
            Executar(executor => executor.Ciclo(), caminho =>
                caminho == "/v1/produto_imagem/" ? Tuple.Create(200, "{\"meta\": {\"total_count\": 0}, \"objects\": []}") :
                caminho == "/v1/produto_estoque/4321" ? Tuple.Create(200, "{\"id\": 77, \"quantidade\": 6}") :
                Tuple.Create(503, "{\"error\": \"indisponivel\"}"), pedidos);

            Assert.Contains("GET /v1/produto_imagem/ ", pedidos);
            Assert.Equal(6, (int)Corpo(pedidos, "PUT /v1/produto_estoque/4321")["quantidade_disponivel"]);
        }

        [Fact]
        public void PromocaoDaCategoriaEDoSubgrupoVaoNoPreco()
        {
            var pedidos = new List<string>();

            var comandos = Executar(executor => executor.Precos(), caminho => Tuple.Create(200, "{\"id\": 1}"), pedidos).Item2;

            Assert.Equal(49.9m, (decimal?)Corpo(pedidos, "PUT /v1/produto_preco/123")["promocional"]);
            Assert.Equal(19.9m, (decimal?)Corpo(pedidos, "PUT /v1/produto_preco/124")["promocional"]);
            Assert.Contains(comandos, x => x.StartsWith("UPDATE TBL_PROMOCAO_ECOMMERCE") && x.Contains("CD_PROMOCAO in(7,8)"));
        }
    }
}
