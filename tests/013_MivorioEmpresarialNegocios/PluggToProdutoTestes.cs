/*
 * Runs the PluggTo product integration once and checks which materials reach the hub. Three
 * materials are seeded: 10 is flagged for web orders and changed now with no control row, 11 is
 * flagged but was changed yesterday and integrated today, and 12 is not flagged. The price, stock,
 * promotion and image tables are created empty. The run happens in a separate application domain
 * against a local HTTP server that logs every request and answers with fixed JSON. The assertions
 * expect exactly a token request followed by one product creation for material 10, and control
 * rows for materials 10 and 11 afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IntegradorPluggTo.Enums;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The PluggTo product run of a branch: the materials for web orders not sent since their last
    /// change go to the hub (PostgreSQL stand-in, tables made from their mappings; the hub is a
    /// small HTTP server on 127.0.0.1 named by the setting UrlApiPluggTo), and the hub's answer
    /// writes the control row. TBL_MATERIAIS has no SKU column, so the product is created.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class PluggToProdutoTestes
    {
        /// <summary>
        /// Derives from MarshalByRefObject so that the instance made inside the other domain is
        /// called through a proxy and runs its work there.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public void Integrar()
            {
                // The default provider is a static setting, and statics are per application
                // domain, so it has to be set again inside the new domain.
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                // The message callback ignores everything it receives, so progress messages go
                // nowhere.
                using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                    IntegracaoProdutoServico.Integrar(new DadosConfiguracoesPluggto(contexto, 1, 2, 3, 0, "", DateTime.Today, DateTime.Today,
                        "app", "segredo", "usuario", "senha", mensagem => { }));
            }
        }

        [Fact]
        public void SoOMaterialWebAlteradoDepoisDaUltimaIntegracaoVaiAoHubComSuasCategorias()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            // Material 11's change date is yesterday while its control row's DataIntegracao is
            // today, so it has not changed since it was last sent and is expected to stay out of
            // the request.
            var ontem = DateTime.Today.AddDays(-1);
            BancoTeste.RecriarTabela(new Filial { Codigo = 2, CodigoEmpresa = 1 });
            BancoTeste.RecriarTabela(
                new Material { Codigo = 10, Descricao = "Martelo", ValorVenda = 30m, IntegracaoPedidoWeb = true, DataAtualizacao = DateTime.Now },
                new Material { Codigo = 11, Descricao = "Serrote", IntegracaoPedidoWeb = true, DataAtualizacao = ontem },
                new Material { Codigo = 12, Descricao = "Prego", IntegracaoPedidoWeb = false, DataAtualizacao = DateTime.Now });
            // This is the only control row seeded; after the run, a new row for material 10 should
            // sit beside it.
            BancoTeste.RecriarTabela(new MaterialIntegracaoApi
            {
                CodigoMaterial = 11, CodigoEmpresa = 1, CodigoFilial = 2, Ativo = true, DataIntegracao = DateTime.Today,
                NumeroPlataformaIntegracao = ETipoPlataformaIntegracao.PluggTo
            });
            // Category 2's parent is 1, and this two-level chain is what the product body renders
            // as "Ferramentas > Martelos".
            BancoTeste.RecriarTabela(
                new Categoria { CodigoCategoria = 1, DescricaoCategoria = "Ferramentas" },
                new Categoria { CodigoCategoria = 2, DescricaoCategoria = "Martelos", CodigoCategoriaPai = 1 });
            BancoTeste.RecriarTabela(new MaterialCategoria { Codigo = 1, CodigoMaterial = 10, CodigoCategoria = 2 });
            // These tables are created with no rows, so every lookup the integration makes finds a
            // table that is empty.
            BancoTeste.RecriarTabela<MaterialPromocao>();
            BancoTeste.RecriarTabela<DadosMateriaisKardexEstoqueAlmoxarifado>();
            BancoTeste.RecriarTabela<MaterialKardexEstoque>();
            BancoTeste.RecriarTabela<MaterialEcommerceImagem>();
            BancoTeste.RecriarTabela<TabelaPrecoItem>();
            BancoTeste.RecriarTabela<TabelaPreco>();

            // Each entry is "METHOD path" paired with the raw request body; the assertions use
            // position 1 for the product body.
            var pedidos = new List<Tuple<string, string>>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiPluggTo", $"http://127.0.0.1:{porta}/"),
                (pedido, corpo) =>
                {
                    pedidos.Add(Tuple.Create(pedido.HttpMethod + " " + pedido.Url.AbsolutePath, corpo));
                    // Only the path decides the reply: /oauth/token gets the access token TK, and
                    // any other path gets a product with sku SKU10 and external 10.
                    return Tuple.Create(200, pedido.Url.AbsolutePath == "/oauth/token" ? "{\"access_token\":\"TK\"}"
                        : "{\"Product\":{\"sku\":\"SKU10\",\"external\":\"10\"}}");
                },
                dominio => ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Integrar());

            // Checks both the order and the count, so a product post for material 11 or 12 would
            // fail here.
            Assert.Equal(new[] { "POST /oauth/token", "POST /products" }, pedidos.Select(x => x.Item1));
            var produto = JObject.Parse(pedidos[1].Item2);
            Assert.Equal("10", (string)produto["external"]);
            // The expected 30 is material 10's ValorVenda.
            Assert.Equal(30.0, (double)produto["price"]);
            Assert.Equal("Ferramentas > Martelos", (string)produto["categories"][0]["name"]);
            // Lists the PluggTo control rows in memory, sorted by code after ToList, and expects
            // 10 to be added next to the existing 11.
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                Assert.Equal(new[] { 10, 11 }, db.GetTable<MaterialIntegracaoApi>().Where(x => x.NumeroPlataformaIntegracao == ETipoPlataformaIntegracao.PluggTo)
                    .Select(x => x.CodigoMaterial).ToList().OrderBy(x => x));
        }
    }
}
