/*
 * Tests BancoContexto's inserts, updates, deletes, lookups, upserts, async calls, new connections
 * and connection test against a PostgreSQL database, and checks how several mapped classes read
 * their columns. xUnit builds a new instance for each test, so the constructor sets linq2db's
 * default provider, opens a context and recreates the IndicadorOperacao table before every test,
 * and Dispose closes the context afterwards. Tests of other mappings recreate their own tables
 * through BancoTeste and fill them with quoted-name SQL or through the context, then read the rows
 * back through the context.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Xunit;

namespace Mivorio.Empresarial.Tests.BDTabelas
{
    /// <summary>
    /// BancoContexto sobre o PostgreSQL de teste: o provedor vem da configuração DefaultDataProvider do linq2db,
    /// e as tabelas são criadas dos mapeamentos das classes.
    /// </summary>
    public class BancoContextoTestes : IDisposable
    {
        private readonly BancoContexto _contexto;

        public BancoContextoTestes()
        {
            // DefaultDataProvider is a static linq2db setting, so it holds for the whole test
            // process, not just this context.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
            // The table starts empty in every test, which the Single calls and exact lists below
            // rely on.
            BancoTeste.RecriarTabela<IndicadorOperacao>();
        }

        public void Dispose() => _contexto.Dispose();

        /// <summary>
        /// CodigoId is left at its default so the database assigns it.
        /// </summary>
        private static IndicadorOperacao Indicador(string codigo) =>
            new IndicadorOperacao { DescricaoTipoOperacao = "CFOP", DescricaoCodigoOperacao = codigo };

        [Fact]
        public void InsereEBuscaPorExpressao()
        {
            _contexto.Inserir(Indicador("5101"));
            _contexto.Inserir(Indicador("5102"));

            // 5102 is inserted after 5101, so it gets the larger generated id.
            var achado = _contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5102");

            Assert.NotNull(achado);
            Assert.True(achado.CodigoId > 0);
            Assert.Equal("CFOP", achado.DescricaoTipoOperacao);
            // A filter that matches nothing returns null, not an exception.
            Assert.Null(_contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "6101"));
            // Only 5101 comes back, because generated ids grow in insert order.
            Assert.Equal(new[] { "5101" }, _contexto.BuscarTodosRegistros<IndicadorOperacao>(c => c.CodigoId < achado.CodigoId)
                .Select(c => c.DescricaoCodigoOperacao).ToArray());
        }

        [Fact]
        public void AtualizaEDeletaPelaChave()
        {
            var indicador = Indicador("5403");
            // The generated key is written back, so Atualizar and Deletar below can find the row
            // by its key.
            indicador.CodigoId = (int)_contexto.InserirERetornarId(indicador);
            _contexto.Inserir(Indicador("5405"));

            indicador.DescricaoCodigoOperacao = "5403 ST";
            _contexto.Atualizar(indicador);
            Assert.Equal("5403 ST", _contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.CodigoId == indicador.CodigoId).DescricaoCodigoOperacao);

            _contexto.Deletar(indicador);
            // Deletar removed only the row with that key, and 5405 is untouched.
            Assert.Equal(new[] { "5405" }, _contexto.BuscarTodosRegistros<IndicadorOperacao>().Select(c => c.DescricaoCodigoOperacao).ToArray());
        }

        [Fact]
        public void InserirOuAtualizarInsereComChaveZeroEAtualizaComChave()
        {
            var indicador = Indicador("1102");

            // With key 0 the object is inserted, and the new key is returned.
            var codigo = _contexto.InserirOuAtualizarObjeto(indicador);
            indicador.CodigoId = (int)codigo;
            indicador.DescricaoCodigoOperacao = "1102 DEV";
            // Once the key is set, the same call updates and returns that key.
            Assert.Equal(codigo, _contexto.InserirOuAtualizarObjeto(indicador));

            // Single shows that the second call did not add a row.
            Assert.Equal("1102 DEV", _contexto.BuscarTodosRegistros<IndicadorOperacao>().Single().DescricaoCodigoOperacao);
            // ReceituarioGerado has no primary key, so the upsert refuses it with this message.
            var erro = Assert.Throws<InvalidOperationException>(() => _contexto.InserirOuAtualizarObjeto(new ReceituarioGerado()));
            Assert.Equal("A chave primária não foi definida na classe.", erro.Message);
        }

        [Fact]
        public async Task InserirOuAtualizarAssincronoSemChaveFalhaComoOSincrono()
        {
            var erro = await Assert.ThrowsAsync<InvalidOperationException>(() => _contexto.InserirOuAtualizarObjetoAsync(new ReceituarioGerado()));
            Assert.Equal("A chave primária não foi definida na classe.", erro.Message);
        }

        [Fact]
        public async Task MetodosAssincronosInseremBuscamEFecham()
        {
            var indicador = Indicador("5910");
            indicador.CodigoId = (int)await _contexto.InserirERetornarIdAsync(indicador);
            await _contexto.InserirAsync(Indicador("5911"));

            Assert.Equal("5910", (await _contexto.BuscarUmRegistroAsync<IndicadorOperacao>(c => c.CodigoId == indicador.CodigoId)).DescricaoCodigoOperacao);
            Assert.Equal(2, (await _contexto.BuscarTodosRegistrosAsync<IndicadorOperacao>(c => c.DescricaoTipoOperacao == "CFOP")).Count);
            // DeletarAsync returns the number of rows affected.
            Assert.Equal(1, await _contexto.DeletarAsync(indicador));
            Assert.False(await _contexto.VerificarSeRegistroExisteAsync<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5910"));
            // After the connection is closed, the next call still runs, and 5911 is still stored.
            await _contexto.FecharConexaoAsync();
            Assert.True(await _contexto.VerificarSeRegistroExisteAsync<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5911"));
        }

        [Fact]
        public void NovaConexaoUsaOMesmoBancoEProvedor()
        {
            _contexto.Inserir(Indicador("5949"));

            // The new context reads the row inserted through the first one, so both use the same
            // database. The using block disposes only the new context.
            using (var nova = _contexto.ObterNovaConexao())
            {
                Assert.NotSame(_contexto, nova);
                Assert.Equal("5949", nova.BuscarTodosRegistros<IndicadorOperacao>().Single().DescricaoCodigoOperacao);
            }
        }

        [Fact]
        public void TestarConnectionStringTrocaAFalhaPelaMensagem()
        {
            // The appended Database key points the options at a database the server does not have.
            var erro = Assert.Throws<InvalidOperationException>(() => BancoContexto.TestarConnectionString(
                BancoTeste.Opcoes(BancoTeste.ConnectionString + ";Database=mivorio_nao_existe")));

            // The failure is rethrown with this fixed prefix followed by the provider's message,
            // which names the missing database.
            Assert.StartsWith("Erro inesperado ao testar a conexão com o banco de dados: ", erro.Message);
            Assert.Contains("mivorio_nao_existe", erro.Message);
            // Valid options must not throw. Any exception here fails the test.
            BancoContexto.TestarConnectionString(BancoTeste.Opcoes());
        }

        [Fact]
        public void AtualizarUmaParcelaNaoMexeNasOutrasDaMesmaNota()
        {
            BancoTeste.Recriar<NotaCompraParcela>();
            _contexto.Inserir(new NotaCompraParcela { Codigo = 7, NumeroParcela = 1, ValorParcela = 50m, DataVencimento = DateTime.Today });
            _contexto.Inserir(new NotaCompraParcela { Codigo = 7, NumeroParcela = 2, ValorParcela = 50m, DataVencimento = DateTime.Today });

            // The update must touch only the row whose Codigo and NumeroParcela both match. Keying
            // on Codigo alone would turn both parcels into 80.
            _contexto.Atualizar(new NotaCompraParcela { Codigo = 7, NumeroParcela = 2, ValorParcela = 80m, DataVencimento = DateTime.Today });

            Assert.Equal(new[] { 50m, 80m }, _contexto.BuscarTodosRegistros<NotaCompraParcela>().OrderBy(p => p.NumeroParcela)
                .Select(p => p.ValorParcela).ToArray());
        }

        [Fact]
        public void PdvComColunasRepetidasInsereELeAsDuas()
        {
            BancoTeste.Recriar<LancamentoPdv>();

            // Values are written through CodigoDav and DataLancamento. They are read back through
            // NumeroDocumento, as the text "41", and through DataEmissao.
            _contexto.Inserir(new LancamentoPdv { CodigoPdv = 3, CodigoDav = 41, DataLancamento = new DateTime(2024, 3, 5) });

            var pdv = _contexto.BuscarUmRegistro<LancamentoPdv>(p => p.CodigoPdv == 3);
            Assert.Equal("41", pdv.NumeroDocumento);
            Assert.Equal(new DateTime(2024, 3, 5), pdv.DataEmissao);
        }

        [Fact]
        public void NotaFiscalLeAsDatasDaNfseGravadas()
        {
            BancoTeste.Recriar<NotaFiscal>();
            // Column names are quoted because the table was created with uppercase quoted names,
            // and PostgreSQL folds unquoted names to lowercase.
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                db.Execute("INSERT INTO \"TBL_NOTAS_FATURAMENTO\" (\"CD_LANCAMENTO\", \"DT_EMISSAO_NFSE\", \"DT_PROTOCOLO_NFSE\") VALUES (5, '2024-03-04', '2024-03-05')");

            var nota = _contexto.BuscarTodosRegistros<NotaFiscal>().ToList().Single();

            // DT_EMISSAO_NFSE is read into the property named DateTime, and DT_PROTOCOLO_NFSE into
            // DataProtocolo.
            Assert.Equal(new DateTime(2024, 3, 4), nota.DateTime);
            Assert.Equal(new DateTime(2024, 3, 5), nota.DataProtocolo);
        }

        [Fact]
        public void SegmentosDaOrdemDeCompraLeemAVirgulaComoSeparadorDecimal()
        {
            // In this semicolon-separated segment, fields 5, 9 and 10 use a comma as the decimal
            // mark: "12,50" becomes 12.50, "1,5" becomes 1.5 and "1,2" becomes 1.2.
            var material = SegmentoB.GerarSegmentoB("B;10;2;Martelo;UN;12,50;0;84672100;;1,5;1,2");
            // Only fields 0, 1 and 3 are filled, and string.Join writes the null fields as empty
            // text between separators.
            var campos = new string[37];
            campos[0] = "D";
            campos[1] = "2,5";
            campos[3] = "31,25";
            var item = SegmentoD.GerarSegmentoD(string.Join(";", campos));

            Assert.Equal(new[] { 12.50m, 1.5m, 1.2m }, new[] { material.ValorVenda, material.PesoBruto, material.PesoLiquido });
            Assert.Equal(new[] { 2.5m, 31.25m }, new[] { item.NumeroQuantidade, item.ValorTotal });
        }

        [Fact]
        public void RegraDoImpostoRetidoLidaPelaPropriedadeDoSeuImposto()
        {
            BancoTeste.Recriar<DadosRegraImpostoRetidoNotaEntradaDto>();
            // The IRRF column is filled too, so the assertion shows that the PIS property reads
            // its own column and not a neighbouring one.
            BancoTeste.Executar("INSERT INTO \"DadosRegraImpostoRetidoNotaEntradaDto\" (\"DS_REGRA_BASE_CALCULO_PIS_RETIDO\", \"DS_REGRA_BASE_CALCULO_IRRF_RETIDO\") VALUES ('@VL_PIS', '@VL_IRRF')");

            var regras = _contexto.ExecutarComando<DadosRegraImpostoRetidoNotaEntradaDto>("SELECT * FROM \"DadosRegraImpostoRetidoNotaEntradaDto\"").ToList().Single();

            Assert.Equal("@VL_PIS", regras.DescricaoRegraBaseCalculoPisRetido);
        }

        [Fact]
        public void EstoqueLeOCustoMedioComCentavos()
        {
            BancoTeste.Recriar<DadosMaterialEstoque>();
            // The column is changed to numeric so that 12.34 is stored with its cents, and the
            // test checks only the read side.
            BancoTeste.Executar("ALTER TABLE \"SEL_MATERIAIS_ESTOQUE\" ALTER COLUMN \"VL_CUSTO_MEDIO\" TYPE numeric",
                "INSERT INTO \"SEL_MATERIAIS_ESTOQUE\" (\"CD_MATERIAL\", \"VL_CUSTO_MEDIO\") VALUES (9, 12.34)");

            Assert.Equal(12.34m, _contexto.DadosMateriaisEstoque.Single(e => e.CodigoMaterial == 9).ValorCustoMedio);
        }

        [Fact]
        public void ItemDaNotaDeCompraLeODiferimentoCbsNuloComoNulo()
        {
            BancoTeste.Recriar<NotaCompraItens>();
            // Only the key columns are given, so the CBS deferral column stays NULL.
            BancoTeste.Executar("INSERT INTO \"TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS\" (\"CD_ENTRADA\", \"CD_ITEM\", \"CD_ID\") VALUES (3, 1, 1)");

            // The NULL is read as null, not as 0.
            Assert.Null(_contexto.BuscarTodosRegistros<NotaCompraItens>(i => i.CodigoEntrada == 3).Single().ValorDiferimentoCbs);
        }
    }
}
