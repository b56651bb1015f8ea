/*
 * Tests the round trip of the login files. Connections are written by name to an XML file and read
 * back, with the password decrypted, special characters kept and a repeated name replacing the
 * earlier entry. The login defaults also round-trip under a month-first culture. Each test works
 * on its own temporary file, and it is deleted afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// conexao.xml as the login settings screen writes it (one connection at a time, by name) and
    /// the login reads it back; also the login defaults file of ConfiguracaoInicialServico.
    /// </summary>
    public class ConexaoConfiguracaoServicoTestes : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so a fresh GUID gives every test its own
        /// file.
        /// </summary>
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-conexao.xml");

        public ConexaoConfiguracaoServicoTestes()
        {
            // Default instances are set up in the constructor, before any service in these tests
            // runs.
            IoC.IniciarInstanciasPadroes();
        }

        public void Dispose()
        {
            File.Delete(_arquivo);
        }

        [Fact]
        public void ConexaoGravadaVoltaNaLeituraComASenhaDecifrada()
        {
            new ConexaoConfiguracaoServico(_arquivo).GravarConfiguracao(new ConexaoConfiguracao
            {
                Nome = "Matriz", Servidor = "127.0.0.1", NomeBanco = "mivorio", NomeUsuario = "mivorio",
                SenhaBanco = "mivorio", CodigoCaixa = 3, NomeImpressoraNaoFiscal = "Termica"
            });

            var conexao = Assert.Single(new ConexaoConfiguracaoServico(_arquivo).LerArquivoConfiguracoes());
            Assert.Equal("Matriz", conexao.Nome);
            Assert.Equal("127.0.0.1", conexao.Servidor);
            Assert.Equal("mivorio", conexao.NomeBanco);
            Assert.Equal("mivorio", conexao.NomeUsuario);
            // The password comes back as plain text after the round trip.
            Assert.Equal("mivorio", conexao.SenhaBanco);
            Assert.Equal(3, conexao.CodigoCaixa);
            Assert.Equal("Termica", conexao.NomeImpressoraNaoFiscal);
            // The printer name is read back correctly, yet its plain text does not appear anywhere
            // in the file.
            Assert.DoesNotContain("Termica", File.ReadAllText(_arquivo));
        }

        [Fact]
        public void UsuarioBancoEDadosPafComEComercialOuSinalDeMenorVoltamComoGravados()
        {
            // The ampersand and less-than sign are XML special characters, so they must be escaped
            // when written and restored when read.
            new ConexaoConfiguracaoServico(_arquivo).GravarConfiguracao(new ConexaoConfiguracao
            {
                Nome = "Matriz", Servidor = "127.0.0.1", NomeBanco = "P&D", NomeUsuario = "compras&vendas",
                SenhaBanco = "mivorio", CodigoCaixa = 1, DadosEmpresaContratadaPafNfce = "Silva & Filhos <ME>"
            });

            var conexao = Assert.Single(new ConexaoConfiguracaoServico(_arquivo).LerArquivoConfiguracoes());
            Assert.Equal("P&D", conexao.NomeBanco);
            Assert.Equal("compras&vendas", conexao.NomeUsuario);
            Assert.Equal("Silva & Filhos <ME>", conexao.DadosEmpresaContratadaPafNfce);
        }

        [Fact]
        public void ConfiguracaoInicialVoltaComDiaAcimaDe12EUsuarioComEComercialEmCulturaMesDia()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            // Under en-US, a day of 25 read as a month would fail, so this checks that dates are
            // not parsed by the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                // The same temporary path is used, so Dispose also removes this file.
                var servico = new ConfiguracaoInicialServico(_arquivo);
                servico.Gravar(new ConfiguracaoInicial
                {
                    CodigoEmpresa = 1, CodigoFilial = 2, DataInicial = new DateTime(2026, 12, 1), DataFinal = new DateTime(2026, 12, 25),
                    Usuario = "P&D", NomeConexao = "Matriz", Senha = "segredo"
                });

                var configuracao = servico.Ler();
                Assert.Equal(new DateTime(2026, 12, 1), configuracao.DataInicial);
                Assert.Equal(new DateTime(2026, 12, 25), configuracao.DataFinal);
                Assert.Equal("P&D", configuracao.Usuario);
                Assert.Equal("segredo", configuracao.Senha);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void GravarDeNovoOMesmoNomeMesmoComEspacoNoFimSubstituiEOutroNomeAcrescenta()
        {
            var servico = new ConexaoConfiguracaoServico(_arquivo);
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Matriz", Servidor = "antigo", SenhaBanco = "a" });
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Filial", Servidor = "filial", SenhaBanco = "b" });
            // The trailing space still matches "Matriz", so this entry replaces the first one
            // rather than adding a third.
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Matriz ", Servidor = "novo", SenhaBanco = "c" });

            var conexoes = servico.LerArquivoConfiguracoes();
            // The replaced entry keeps its first position, and the stored name comes back without
            // the trailing space.
            Assert.Equal(new[] { "Matriz", "Filial" }, conexoes.Select(x => x.Nome));
            Assert.Equal("novo", conexoes[0].Servidor);
            // CodigoCaixa was never set, and it reads back as null rather than a number.
            Assert.Null(conexoes[0].CodigoCaixa);
        }
    }
}
