using System;
using System.IO;
using System.Xml.Linq;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.IntegracaoTributario;
using Mivorio.Empresarial.IntegracaoTributario.ContextoIntegracao;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.IntegracaoTributario
{
    /// <summary>
    /// An integration on the PostgreSQL stand-in: the business database is the "Empresarial"
    /// connection string, the tax database the connection the company's configuration names. The
    /// integration runs in a domain of its own whose configuration file holds both settings.
    /// </summary>
    public class IntegracaoFilaTestes : IDisposable
    {
        private const int Empresa = 9101, Filial = 1;
        private readonly string _arquivo;
        private readonly AppDomain _dominio;

        public class Executor : MarshalByRefObject
        {
            public bool Exportar(string sessao) =>
                new IntegracaoExportacaoDuplicataSaida(Empresa, Filial, 5, sessao, TipoIntegracao.ExportacaoDuplicataSaida).ExecutarIntegracaoCompleta().SucessoTotal;
        }

        public IntegracaoFilaTestes()
        {
            var cripto = new CriptografiaServico();
            var banco = new NpgsqlConnectionStringBuilder(BancoTeste.ConnectionString);
            Executar(
                "DROP TABLE IF EXISTS TBL_EMPRESAS_FILIAIS",
                "CREATE TABLE TBL_EMPRESAS_FILIAIS(CD_EMPRESA int, CD_FILIAL int, CD_EMPRESA_MIVORIO int, CD_FILIAL_MIVORIO int)",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO(CD_CONEXAO int, DS_CONEXAO varchar(60), DS_SERVIDOR varchar(60), DS_NOME_BANCO varchar(60), NR_PORTA int, DS_SENHA varchar(100), DS_USUARIO varchar(60))",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO(CD_EMPRESA int, CD_FILIAL int, CD_CONEXAO_INTEGRACAO int)",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA(CD_CODIGO serial, CD_EMPRESA int, CD_FILIAL int, DS_ID_SESSAO varchar(100), NR_TIPO_INTEGRACAO int, X_FINALIZADA int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp, DT_FINALIZACAO timestamp)",
                $"DELETE FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO WHERE CD_CONEXAO = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO WHERE CD_EMPRESA = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA WHERE CD_EMPRESA = {Empresa}",
                $"INSERT INTO TBL_EMPRESAS_FILIAIS VALUES({Empresa}, {Filial}, 77, 3)",
                $"INSERT INTO TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO VALUES({Empresa}, 'PG_TRIBUTARIO', '{banco.Host}', '{banco.Database}', {banco.Port}, '{cripto.Cifra(banco.Password)}', '{banco.Username}')",
                $"INSERT INTO TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO VALUES({Empresa}, {Filial}, {Empresa})");

            var configuracao = XDocument.Load(typeof(IntegracaoFilaTestes).Assembly.Location + ".config");
            configuracao.Root.Add(
                new XElement("connectionStrings", new XElement("add", new XAttribute("name", "Empresarial"),
                    new XAttribute("providerName", "Npgsql"), new XAttribute("connectionString",
                    $"Host={banco.Host};Port={banco.Port};Username={banco.Username};Password={cripto.Cifra(banco.Password)};Database={banco.Database}"))),
                new XElement("system.data", new XElement("DbProviderFactories", new XElement("add", new XAttribute("name", "Npgsql"),
                    new XAttribute("invariant", "Npgsql"), new XAttribute("description", "Npgsql"),
                    new XAttribute("type", typeof(NpgsqlFactory).AssemblyQualifiedName)))));
            _arquivo = Path.GetTempFileName();
            configuracao.Save(_arquivo);
            _dominio = AppDomain.CreateDomain("IntegracaoTributario", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _arquivo });
        }

        private static void Executar(params string[] comandos)
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                foreach (var comando in comandos)
                    using (var sql = new NpgsqlCommand(comando, conexao))
                        sql.ExecuteNonQuery();
            }
        }

        private static object[] LinhaFila()
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            using (var sql = new NpgsqlCommand($"SELECT COUNT(*) OVER (), DS_ID_SESSAO, X_FINALIZADA, DT_FINALIZACAO FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA WHERE CD_EMPRESA = {Empresa} AND NR_TIPO_INTEGRACAO = 9", conexao))
            {
                conexao.Open();
                using (var leitor = sql.ExecuteReader())
                {
                    Assert.True(leitor.Read());
                    var linha = new object[4];
                    leitor.GetValues(linha);
                    return linha;
                }
            }
        }

        private bool Exportar(string sessao) =>
            ((Executor)_dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Exportar(sessao);

        [Fact]
        public void Exportacao_de_duplicatas_de_saida_deixa_a_fila_finalizada()
        {
            Assert.True(Exportar("sessao-1"));

            var linha = LinhaFila();
            Assert.Equal("sessao-1", linha[1]);
            Assert.Equal(1, linha[2]);
            Assert.IsType<DateTime>(linha[3]);
        }

        [Fact]
        public void Nova_execucao_assume_a_linha_da_fila_da_empresa()
        {
            Exportar("sessao-1");
            Exportar("sessao-2");

            var linha = LinhaFila();
            Assert.Equal(1L, linha[0]);
            Assert.Equal("sessao-2", linha[1]);
        }

        public void Dispose()
        {
            AppDomain.Unload(_dominio);
            File.Delete(_arquivo);
        }
    }
}
