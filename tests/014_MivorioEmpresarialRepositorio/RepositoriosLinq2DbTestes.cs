/*
 * Checks that repositories and services built on BancoContexto return the right rows from
 * PostgreSQL. Each test recreates the tables it reads through BancoTeste and fills them in one of
 * three ways: through the context, through a raw SQL insert, or with the rows passed to the
 * recreate call. It then calls one repository or service method and compares the keys that come
 * back. xUnit builds a new instance per test, so each test gets its own context, which Dispose
 * closes. The Collection attribute keeps these tests from running in parallel with each other
 * while they drop and recreate the same tables.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;
using Mivorio.Empresarial.Repositorio.ServerApp;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Repositorio
{
    /// <summary>
    /// Repositories of part 014 over BancoContexto (linq2db) on the PostgreSQL stand-in; each table
    /// is created from its linq2db mapping.
    /// </summary>
    [Collection("Tabelas linq2db da parte 014")]
    public class RepositoriosLinq2DbTestes : IDisposable
    {
        /// <summary>
        /// Shared by every call in one test; the services under test are handed this context, not a
        /// connection of their own.
        /// </summary>
        private readonly BancoContexto _contexto;

        public RepositoriosLinq2DbTestes()
        {
            // The provider default is static and process-wide, and it is set before the context is
            // built from BancoTeste's options.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
        }

        public void Dispose() => _contexto.Dispose();

        [Fact]
        public void EstadoRepositorioObtemOEstadoPeloCodigo()
        {
            // Recreating the table empties it, so rows left by other tests cannot change which
            // state code 42 finds.
            BancoTeste.RecriarTabela<Estado>();
            _contexto.Inserir(new Estado { Codigo = 41, Uf = "PR", CodigoIbge = 41 });
            _contexto.Inserir(new Estado { Codigo = 42, Uf = "SC", CodigoIbge = 42 });

            var repositorio = new EstadoRepositorio(_contexto);

            Assert.Equal("SC", repositorio.ObterPorId(42).Uf);
            // A code with no row gives null, not an exception.
            Assert.Null(repositorio.ObterPorId(43));
        }

        [Fact]
        public void OutrasNotasEmitidasItensRepositorioObtemOsItensDaNota()
        {
            BancoTeste.RecriarTabela<OutrasNotasItens>();
            _contexto.Inserir(new OutrasNotasItens { CodigoNota = 7, CodigoItem = 1 });
            _contexto.Inserir(new OutrasNotasItens { CodigoNota = 7, CodigoItem = 2 });
            // Note 8 also has an item 1, so a lookup that ignored the note code would return three
            // items.
            _contexto.Inserir(new OutrasNotasItens { CodigoNota = 8, CodigoItem = 1 });

            var itens = new OutrasNotasEmitidasItensRepositorio(_contexto).ObterItensPorCodigoNota(7);

            // Sorted before comparing, because the order the repository returns is not what is
            // checked.
            Assert.Equal(new[] { 1, 2 }, itens.Select(x => x.CodigoItem).OrderBy(x => x).ToArray());
        }

        [Fact]
        public void TabelaDePrecoSemItensRecebeOPrimeiro()
        {
            BancoTeste.RecriarTabela<TabelaPrecoItem>();
            // Starts from an empty table, so the first lookup of the highest item has nothing to
            // find.
            var servico = new BuscaTabelaPrecoServico(_contexto);

            // Numbered as the price list screen's Gravar numbers each new item: the list's highest item plus one.
            foreach (var material in new[] { 10, 20 })
                servico.InserirTabelaPrecoItem(new TabelaPrecoItem { CodigoTabelaPreco = 3, CodigoItem = servico.ObterProximoCodigoItemTabelaPrecoItem(3) + 1, CodigoMaterial = material });

            // Traced: material 10 gets 0 + 1 = 1 on the empty list, then material 20 gets 1 + 1 =
            // 2.
            Assert.Equal(new[] { 1, 2 }, servico.BuscarTabelasPrecoItens(3).OrderBy(x => x.CodigoMaterial).Select(x => x.CodigoItem).ToArray());
        }

        [Fact]
        public void ConfiguracaoPedidoSemRegistroNaoProcessaImpostos()
        {
            // Recreates the table with only the row for company 1, branch 1, whose flag is on.
            BancoTeste.RecriarTabela(new ConfiguracaoPedido { CodigoConfiguracao = 1, CodigoEmpresa = 1, CodigoFilial = 1, IsProcessarImpostosPedidosApiEmpresarialServerApp = true });
            var repositorio = new ConfiguracaoPedidoRepositorio(_contexto);

            Assert.True(repositorio.IsProcessarImpostosApiEmpresarialServerApp(1, 1));
            // Branch 2 has no row, and the result for a missing row is false.
            Assert.False(repositorio.IsProcessarImpostosApiEmpresarialServerApp(1, 2));
        }

        [Fact]
        public void PedidosIntegradosApiSaoSoOsDaEmpresaEFilial()
        {
            // Only the key, company and branch columns are given in the raw insert below; order 1
            // belongs to company 1 and order 2 to company 2.
            BancoTeste.Recriar<Pedido>();
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                db.Execute("INSERT INTO \"TBL_PEDIDOS\" (\"CD_PEDIDO\", \"CD_EMPRESA\", \"CD_FILIAL\") VALUES (1, 1, 1), (2, 2, 1)");
            BancoTeste.RecriarTabela(new PedidoItemIntegradoApi { CodigoPedido = 1, CodigoPedidoIntegrado = 11, CodigoItem = 1, Quantidade = 1 },
                new PedidoItemIntegradoApi { CodigoPedido = 2, CodigoPedidoIntegrado = 22, CodigoItem = 1, Quantidade = 1 });
            // Only order 2 has a service item, so it is the order of the other company that
            // carries this second kind of integrated item.
            BancoTeste.RecriarTabela(new PedidoServicoItemIntegradoApi { CodigoPedido = 2, CodigoPedidoIntegrado = 22, CodigoItem = 2, Quantidade = 1 });

            var pedidos = new PedidoRepositorio(_contexto).BuscarTodosPedidosIntegracaoApi(1, 1);

            // Order 2 falls out by company even though it has both an item and a service item,
            // leaving integrated code 11.
            Assert.Equal(new[] { 11L }, pedidos.Select(x => x.CodigoPedidoIntegrado).ToArray());
        }

        [Fact]
        public void PedidosDeStatusAlteradoSaoSoOsDoStatusPedido()
        {
            BancoTeste.Recriar<Pedido>();
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                db.Execute("INSERT INTO \"TBL_PEDIDOS\" (\"CD_PEDIDO\", \"CD_STATUS\") VALUES (1, 3), (2, 4)");
            BancoTeste.RecriarTabela(new[] { 1, 2 }.Select(pedido => new PedidoBaixadoMercos { CodigoEmpresa = 1, CodigoFilial = 1, CodigoPedidoEmpresarial = pedido,
                CodigoPedidoMercos = 10 + pedido, CodigoStatusEmpresarial = 1, NumeroPlataformaIntegracao = Mivorio.Empresarial.BD.Enumeradores.ETipoPlataformaIntegracao.Mercos }).ToArray());
            var repositorio = new PedidoRepositorio(_contexto);

            // With status 4, only order 2 matches, so 12; without a status, both orders come back.
            Assert.Equal(new[] { 12L }, repositorio.QueryPedidosStatusAlteradoMercos(1, 1, 4).Select(x => x.CodigoPedidoMercos).ToArray());
            Assert.Equal(new[] { 11L, 12L }, repositorio.QueryPedidosStatusAlteradoMercos(1, 1).Select(x => x.CodigoPedidoMercos).OrderBy(x => x).ToArray());
        }

        [Fact]
        public void MateriaisDaFilialComparamCadaFilialDaLista()
        {
            // Material 1 lists branch "12" only, material 2 lists "1; 12", and material 3 has no
            // branch list.
            BancoTeste.RecriarTabela(
                new Material { Codigo = 1, IntegracaoPedidoWeb = true, CodigoFilialMaterial = "12" },
                new Material { Codigo = 2, IntegracaoPedidoWeb = true, CodigoFilialMaterial = "1; 12" },
                new Material { Codigo = 3, IntegracaoPedidoWeb = true });
            // The default-lot tables exist but are empty for the lot lookup at the end.
            BancoTeste.RecriarTabela<LotePadraoFilialMaterial>();
            BancoTeste.RecriarTabela<LotePadraoFilialSubgrupo>();
            var servico = new BuscaMaterialServico(_contexto);

            // For branch 1, material 1 is left out, so "12" is not taken as containing "1";
            // material 3, with no list, is kept for every branch asked.
            Assert.Equal(new[] { 2, 3 }, servico.BuscarTodosMateriaisIntegracaoMercos(1).Select(x => x.Codigo).OrderBy(x => x).ToArray());
            Assert.Equal(new[] { 1, 2, 3 }, servico.BuscarTodosMateriaisIntegracaoMercos(12).Select(x => x.Codigo).OrderBy(x => x).ToArray());
            // A product code with no material has no default lot.
            Assert.Equal(0, servico.OterCodigoLotePadrao(9, 1, 1));
        }

        [Fact]
        public void LotesComSaldoSaemPeloVencimentoOuPelaEntrada()
        {
            // The Empresa table starts empty, so there is no company row with a line of business.
            BancoTeste.RecriarTabela<Empresa>();
            BancoTeste.RecriarTabela(
                new Lote { CodigoLote = 1, DataVencimento = new DateTime(2030, 6, 1), DataEntrada = new DateTime(2026, 2, 1), DataVencimentoSuspensaoTributos = new DateTime(2031, 1, 1) },
                new Lote { CodigoLote = 2, DataVencimento = new DateTime(2030, 1, 1), DataEntrada = new DateTime(2026, 3, 1), DataVencimentoSuspensaoTributos = new DateTime(2031, 9, 1) },
                new Lote { CodigoLote = 3, DataVencimento = new DateTime(2030, 3, 1), DataEntrada = new DateTime(2026, 1, 1), DataVencimentoSuspensaoTributos = new DateTime(2031, 5, 1) });
            // All three lots have a kardex row for material 7, company 1, branch 1, under the same
            // entry.
            BancoTeste.RecriarTabela(new[] { 1, 2, 3 }.Select(lote => new MaterialKardexEstoqueLote
                { CodigoLote = lote, CodigoMaterial = 7, CodigoEmpresa = 1, CodigoFilial = 1, NumeroEntrada = 5 }).ToArray());
            var servico = new BuscaEstoqueServico(_contexto);

            // Traced by expiry: lot 2 (January 2030), lot 3 (March 2030), lot 1 (June 2030); by
            // entry: lot 3 (January 2026), lot 1 (February), lot 2 (March).
            Assert.Equal(new[] { 2, 3, 1 }, servico.ObterEstoqueLotesKardexDataVencimento(7, 1, 1).Select(x => x.Key).ToArray());
            Assert.Equal(new[] { 3, 1, 2 }, servico.ObterEstoqueLotesKardexDataEntrada(7, 1, 1).Select(x => x.Key).ToArray());
            // A pharmaceutical company goes by the tax-suspension expiry.
            BancoTeste.RecriarTabela(new Empresa { Codigo = 1, RamoAtividade = Mivorio.Empresarial.Entities.Empresa.Enum.RamoAtividade.Farmaceutico });
            // Tax-suspension expiry runs lot 1 (January 2031), lot 3 (May 2031), lot 2 (September
            // 2031).
            Assert.Equal(new[] { 1, 3, 2 }, servico.ObterEstoqueLotesKardexDataVencimento(7, 1, 1).Select(x => x.Key).ToArray());
        }

        [Fact]
        public void HashDaVersaoGravadoEmPtBrConfereNaMaquinaDeOutraCultura()
        {
            // SqlClient reads the catalog, which names the local copy, from the same string (default port).
            var pg = new NpgsqlConnectionStringBuilder(BancoTeste.ConnectionString);
            // The file the hash update leaves on the machine; the finally block deletes it so no
            // run inherits it.
            var copiaLocal = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MivorioEmpresarial", pg.Database + ".sec");
            BancoTeste.RecriarTabela(new ConfiguracoesServerApp { Codigo = 1, Versao = "2.1.0", DataAtualizacaoSistema = new DateTime(2026, 3, 1, 10, 0, 0) });
            // Views named like SQL Server's catalog, built over pg_class and pg_attribute, let
            // catalog queries the service runs be answered on PostgreSQL.
            BancoTeste.Executar("CREATE SCHEMA IF NOT EXISTS sys",
                "CREATE OR REPLACE VIEW sys.tables AS SELECT oid AS object_id, relname AS name FROM pg_class",
                "CREATE OR REPLACE VIEW sys.columns AS SELECT attrelid AS object_id, attname AS name FROM pg_attribute");
            // Kept so the thread's culture can be put back whatever the assertion does.
            var cultura = Thread.CurrentThread.CurrentCulture;
            // The second context is opened from this Server/User Id/Password/Database string
            // instead of BancoTeste's default options.
            using (var contexto = new BancoContexto(BancoTeste.Opcoes($"Server={pg.Host};User Id={pg.Username};Password={pg.Password};Database={pg.Database}")))
            {
                var servico = new BuscarServerAppServico(contexto);
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                    servico.AtualizarConfiguracoesServerAppHash(servico.ObterConfiguracao());
                    // Date and number formats differ between pt-BR and en-US, so the check below
                    // passes only if the value computed now matches the one stored under pt-BR.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                    Assert.True(servico.VersaoEstaConsistente("2.1.0"));
                }
                finally
                {
                    // Restored so later tests on this thread do not run under pt-BR or en-US.
                    Thread.CurrentThread.CurrentCulture = cultura;
                    File.Delete(copiaLocal);
                }
            }
        }
    }
}
