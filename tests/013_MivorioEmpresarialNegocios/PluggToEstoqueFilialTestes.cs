/*
 * Checks that IntegrarProdutoPlaceService sends one branch's price, current promotion and stock
 * for a product to the hub. The test seeds material 10 with stock at branches 2 and 9, plus two
 * promotions at branch 2: one that ended yesterday and one that runs through tomorrow. Executor
 * runs in a separate application domain and calls the service for SKU1, whose External is 10. The
 * local server answers the token request with access token TK and every other request with an
 * empty object.
 */
using System;
using System.Collections.Generic;
using IntegradorPluggTo;
using IntegradorPluggTo.Entities.Product;
using LinqToDB;
using LinqToDB.Configuration;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// A product's price and stock at one branch sent to the PluggTo hub: read from the database
    /// (PostgreSQL stand-in, tables made from their mappings) and sent to a small HTTP server on
    /// 127.0.0.1, which the setting UrlApiPluggTo points at, in an application domain of its own.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class PluggToEstoqueFilialTestes
    {
        /// <summary>
        /// Derives from MarshalByRefObject so the instance created in the other domain is called
        /// through a proxy, where UrlApiPluggTo points at the server.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public void Integrar()
            {
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                {
                    // The last argument is a message callback that discards every message.
                    var configuracao = new DadosConfiguracoesPluggto(contexto, 1, 2, 3, 0, "", DateTime.Today, DateTime.Today,
                        "app", "segredo", "usuario", "senha", mensagem => { });
                    new IntegracaoProdutoPlaceService(configuracao, new IntegrationPluggTo(configuracao))
                        .IntegrarProdutoPlace(new ProductResponse { Product = new ReturnProduct { Sku = "SKU1", External = "10" } });
                }
            }
        }

        [Fact]
        public void PrecoEstoqueEPromocaoVigenteDaFilialVaoParaOHub()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new Material { Codigo = 10, ValorVenda = 25.5m });
            // Branch 9's stock of 80 must not show up in branch 2's place.
            BancoTeste.RecriarTabela(
                new MaterialEstoque { CodigoMaterial = 10, CodigoFilial = 2, CodigoEmpresa = 1, NumeroEstoqueDisponivel = 3.5m },
                new MaterialEstoque { CodigoMaterial = 10, CodigoFilial = 9, CodigoEmpresa = 1, NumeroEstoqueDisponivel = 80m });
            // The first promotion ended yesterday, so only the 22 one, valid from yesterday to
            // tomorrow, is current.
            BancoTeste.RecriarTabela(
                new MaterialPromocao { CodigoMaterial = 10, CodigoFilial = 2, CodigoEmpresa = 1, ValorPromocional = 19.9m, DataInicio = DateTime.Today.AddDays(-10), DataFim = DateTime.Today.AddDays(-1) },
                new MaterialPromocao { CodigoMaterial = 10, CodigoFilial = 2, CodigoEmpresa = 1, ValorPromocional = 22m, DataInicio = DateTime.Today.AddDays(-1), DataFim = DateTime.Today.AddDays(1) });

            var pedidos = new List<Tuple<string, string>>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiPluggTo", $"http://127.0.0.1:{porta}/"),
                (pedido, corpo) =>
                {
                    pedidos.Add(Tuple.Create(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"], corpo));
                    // Only /oauth/token returns a token, and the following PUT must carry it as
                    // Bearer TK.
                    return Tuple.Create(200, pedido.Url.AbsolutePath == "/oauth/token" ? "{\"access_token\":\"TK\"}" : "{}");
                },
                dominio => ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Integrar());

            Assert.Equal(2, pedidos.Count);
            // The token request has no Authorization header, so its entry ends with the separating
            // space.
            Assert.Equal("POST /oauth/token ", pedidos[0].Item1);
            Assert.Contains("grant_type=password", pedidos[0].Item2);
            Assert.Contains("client_id=app", pedidos[0].Item2);
            Assert.Equal("PUT /skus/SKU1/places/2 Bearer TK", pedidos[1].Item1);
            var ponto = JObject.Parse(pedidos[1].Item2);
            Assert.Equal("2", (string)ponto["code"]);
            Assert.Equal(25.5, (double)ponto["price"]);
            // special_price comes from the current promotion, while price stays at the material's
            // 25.5.
            Assert.Equal(22.0, (double)ponto["special_price"]);
            // The 3.5 units in stock go out as the whole quantity 4.
            Assert.Equal(4, (int)ponto["quantity"]);
        }
    }
}
