using System;
using System.Linq;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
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
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
            BancoTeste.RecriarTabela<IndicadorOperacao>();
        }

        public void Dispose() => _contexto.Dispose();

        private static IndicadorOperacao Indicador(string codigo) =>
            new IndicadorOperacao { DescricaoTipoOperacao = "CFOP", DescricaoCodigoOperacao = codigo };

        [Fact]
        public void InsereEBuscaPorExpressao()
        {
            _contexto.Inserir(Indicador("5101"));
            _contexto.Inserir(Indicador("5102"));

            var achado = _contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5102");

            Assert.NotNull(achado);
            Assert.True(achado.CodigoId > 0);
            Assert.Equal("CFOP", achado.DescricaoTipoOperacao);
            Assert.Null(_contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "6101"));
            Assert.Equal(new[] { "5101" }, _contexto.BuscarTodosRegistros<IndicadorOperacao>(c => c.CodigoId < achado.CodigoId)
                .Select(c => c.DescricaoCodigoOperacao).ToArray());
        }

        [Fact]
        public void AtualizaEDeletaPelaChave()
        {
            var indicador = Indicador("5403");
            indicador.CodigoId = (int)_contexto.InserirERetornarId(indicador);
            _contexto.Inserir(Indicador("5405"));

            indicador.DescricaoCodigoOperacao = "5403 ST";
            _contexto.Atualizar(indicador);
            Assert.Equal("5403 ST", _contexto.BuscarUmRegistro<IndicadorOperacao>(c => c.CodigoId == indicador.CodigoId).DescricaoCodigoOperacao);

            _contexto.Deletar(indicador);
            Assert.Equal(new[] { "5405" }, _contexto.BuscarTodosRegistros<IndicadorOperacao>().Select(c => c.DescricaoCodigoOperacao).ToArray());
        }

        [Fact]
        public void InserirOuAtualizarInsereComChaveZeroEAtualizaComChave()
        {
            var indicador = Indicador("1102");

            var codigo = _contexto.InserirOuAtualizarObjeto(indicador);
            indicador.CodigoId = (int)codigo;
            indicador.DescricaoCodigoOperacao = "1102 DEV";
            Assert.Equal(codigo, _contexto.InserirOuAtualizarObjeto(indicador));

            Assert.Equal("1102 DEV", _contexto.BuscarTodosRegistros<IndicadorOperacao>().Single().DescricaoCodigoOperacao);
            var erro = Assert.Throws<InvalidOperationException>(() => _contexto.InserirOuAtualizarObjeto(new ReceituarioGerado()));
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
            Assert.Equal(1, await _contexto.DeletarAsync(indicador));
            Assert.False(await _contexto.VerificarSeRegistroExisteAsync<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5910"));
            await _contexto.FecharConexaoAsync();
            Assert.True(await _contexto.VerificarSeRegistroExisteAsync<IndicadorOperacao>(c => c.DescricaoCodigoOperacao == "5911"));
        }

        [Fact]
        public void NovaConexaoUsaOMesmoBancoEProvedor()
        {
            _contexto.Inserir(Indicador("5949"));

            using (var nova = _contexto.ObterNovaConexao())
            {
                Assert.NotSame(_contexto, nova);
                Assert.Equal("5949", nova.BuscarTodosRegistros<IndicadorOperacao>().Single().DescricaoCodigoOperacao);
            }
        }

        [Fact]
        public void TestarConnectionStringTrocaAFalhaPelaMensagem()
        {
            var erro = Assert.Throws<InvalidOperationException>(() => BancoContexto.TestarConnectionString(
                BancoTeste.Opcoes(BancoTeste.ConnectionString + ";Database=mivorio_nao_existe")));

            Assert.StartsWith("Erro inesperado ao testar a conexão com o banco de dados: ", erro.Message);
            Assert.Contains("mivorio_nao_existe", erro.Message);
            BancoContexto.TestarConnectionString(BancoTeste.Opcoes());
        }
    }
}
