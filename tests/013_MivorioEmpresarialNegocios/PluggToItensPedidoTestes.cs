/*
 * Runs the hub-order item import against real tables and reads the written order items back. Each
 * test recreates the tables with a seed row first. A hub item is matched to a material through the
 * e-commerce SKU; its description and unit come from the material tables, and its seller from the
 * ERP order. The class shares an xUnit collection, so its tests do not run in parallel with that
 * collection's tests while they change the same tables and the static default provider.
 */
using System;
using System.Linq;
using IntegradorPluggTo.Entities.Order;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The items of a hub order written as the ERP order's items (PostgreSQL stand-in, tables made
    /// from their mappings): materials found by their e-commerce SKU, the old items replaced.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class PluggToItensPedidoTestes
    {
        [Fact]
        public void ItensDoPedidoDoHubSubstituemOsDoPedidoPeloSku()
        {
            // Set first, because the provider is a static default that connections created
            // afterwards read.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new Material { Codigo = 10, Descricao = "CAFE 500G", CodigoUnidade = 1 });
            BancoTeste.RecriarTabela(new MateriaisEcommerce { CodigoMaterial = 10, DescricaoSku = "CAFE-500" });
            BancoTeste.RecriarTabela(new MaterialUnidade { Codigo = 1, Abreviatura = "UN" });
            // A stale item of order 70 with material 99 is seeded here. It is gone after the
            // import, so old items are replaced rather than kept.
            BancoTeste.RecriarTabela(new PedidoItem { CodigoPedido = 70, CodigoItem = 1, CodigoMaterial = 99 });

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                // The message callback discards whatever it receives.
                var configuracao = new DadosConfiguracoesPluggto(contexto, 1, 2, 3, 0, "", DateTime.Today, DateTime.Today, "app", "segredo", "usuario", "senha", mensagem => { });
                var pedido = new Pedido { Codigo = 70, CodigoVendedor = 5 };
                var order = new Order();
                // No material has this SKU, so the single expected item comes from the second hub
                // line.
                order.Items.Add(new Item { Sku = "SEM-CADASTRO", Quantity = 1, Price = 9m });
                order.Items.Add(new Item { Sku = "CAFE-500", Quantity = 3, Price = 20m, Discount = 2m });

                new IntegracaoPedidoItemServico(configuracao).GerarItensPedido(order, pedido);

                var item = Assert.Single(contexto.BuscarTodosRegistros<PedidoItem>(x => x.CodigoPedido == 70).ToList());
                // The item is numbered 1 although it comes from the second hub line, because the
                // skipped line takes no number.
                Assert.Equal(1, item.CodigoItem);
                Assert.Equal(10, item.CodigoMaterial);
                Assert.Equal("CAFE 500G", item.DescricaoMaterial);
                Assert.Equal("UN", item.DescricaoUnidade);
                Assert.Equal(5, item.CodigoVendedor);
                // The total is 60 = 3 × 20, with the discount not taken off. The 10 percent is the
                // unit discount of 2 over the price of 20, which is also 6 over 60.
                Assert.Equal(60m, item.ValorTotal);
                Assert.Equal(10m, item.PercentualDesconto);
            }
        }

        [Fact]
        public void ItemDoPedidoLevaAQuantidadeDoHub()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new Material { Codigo = 10, Descricao = "CAFE 500G", CodigoUnidade = 1 });
            BancoTeste.RecriarTabela(new MateriaisEcommerce { CodigoMaterial = 10, DescricaoSku = "CAFE-500" });
            BancoTeste.RecriarTabela(new MaterialUnidade { Codigo = 1, Abreviatura = "UN" });
            // Recreated with no rows, so the only item afterwards is the one the import writes.
            BancoTeste.RecriarTabela<PedidoItem>();

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var configuracao = new DadosConfiguracoesPluggto(contexto, 1, 2, 3, 0, "", DateTime.Today, DateTime.Today, "app", "segredo", "usuario", "senha", mensagem => { });
                var order = new Order();
                order.Items.Add(new Item { Sku = "CAFE-500", Quantity = 3, Price = 20m });

                new IntegracaoPedidoItemServico(configuracao).GerarItensPedido(order, new Pedido { Codigo = 70, CodigoVendedor = 5 });

                // The hub quantity of 3 lands in ValorQuantidade as a decimal.
                Assert.Equal(3m, Assert.Single(contexto.BuscarTodosRegistros<PedidoItem>(x => x.CodigoPedido == 70).ToList()).ValorQuantidade);
            }
        }

        [Fact]
        public void ItemComDescontoGuardaOValorDoDescontoNoDescontoDoItem()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new Material { Codigo = 10, Descricao = "CAFE 500G", CodigoUnidade = 1 });
            BancoTeste.RecriarTabela(new MateriaisEcommerce { CodigoMaterial = 10, DescricaoSku = "CAFE-500" });
            BancoTeste.RecriarTabela(new MaterialUnidade { Codigo = 1, Abreviatura = "UN" });
            BancoTeste.RecriarTabela<PedidoItem>();

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var configuracao = new DadosConfiguracoesPluggto(contexto, 1, 2, 3, 0, "", DateTime.Today, DateTime.Today, "app", "segredo", "usuario", "senha", mensagem => { });
                var order = new Order();
                order.Items.Add(new Item { Sku = "CAFE-500", Quantity = 3, Price = 20m, Discount = 2m });

                new IntegracaoPedidoItemServico(configuracao).GerarItensPedido(order, new Pedido { Codigo = 70, CodigoVendedor = 5 });

                // The discount is stored as received, 2 from the hub line, while the first test
                // checks its percentage.
                Assert.Equal(2m, Assert.Single(contexto.BuscarTodosRegistros<PedidoItem>(x => x.CodigoPedido == 70).ToList()).ValorDescontoItem);
            }
        }
    }
}
