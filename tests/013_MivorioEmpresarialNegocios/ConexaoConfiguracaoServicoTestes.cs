using System;
using System.IO;
using System.Linq;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// conexao.xml as the login settings screen writes it (one connection at a time, by name) and
    /// the login reads it back.
    /// </summary>
    public class ConexaoConfiguracaoServicoTestes : IDisposable
    {
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-conexao.xml");

        public ConexaoConfiguracaoServicoTestes()
        {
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
            Assert.Equal("mivorio", conexao.SenhaBanco);
            Assert.Equal(3, conexao.CodigoCaixa);
            Assert.Equal("Termica", conexao.NomeImpressoraNaoFiscal);
            Assert.DoesNotContain("Termica", File.ReadAllText(_arquivo));
        }

        [Fact]
        public void GravarDeNovoOMesmoNomeMesmoComEspacoNoFimSubstituiEOutroNomeAcrescenta()
        {
            var servico = new ConexaoConfiguracaoServico(_arquivo);
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Matriz", Servidor = "antigo", SenhaBanco = "a" });
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Filial", Servidor = "filial", SenhaBanco = "b" });
            servico.GravarConfiguracao(new ConexaoConfiguracao { Nome = "Matriz ", Servidor = "novo", SenhaBanco = "c" });

            var conexoes = servico.LerArquivoConfiguracoes();
            Assert.Equal(new[] { "Matriz", "Filial" }, conexoes.Select(x => x.Nome));
            Assert.Equal("novo", conexoes[0].Servidor);
            Assert.Null(conexoes[0].CodigoCaixa);
        }
    }
}
