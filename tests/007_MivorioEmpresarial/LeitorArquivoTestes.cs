using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.LeitorArquivo
{
    /// <summary>
    /// O arquivo posicional da NFS-e Paulistana (layout 0) lido pelo LeitorArquivo genérico, pelas
    /// posições que os atributos TipoCampoRegistro/TipoRegistroArquivo da classe declaram.
    /// </summary>
    public class LeitorArquivoTestes : IDisposable
    {
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "nfse-paulistana-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public LeitorArquivoTestes()
        {
            // O programa roda em pt-BR (Bootstrapper): datas e valores do arquivo são lidos nela.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
            File.Delete(_arquivo);
        }

        /// <summary>Linha de 1872 posições com cada campo na coluna (1-based) do layout.</summary>
        private static string Linha(char tipo, string situacao)
        {
            var linha = new string(' ', 1872).ToCharArray();
            void Escrever(int coluna, string valor) => valor.CopyTo(0, linha, coluna - 1, valor.Length);

            Escrever(1, tipo.ToString());
            Escrever(2, "00001234");                 // número do documento
            Escrever(37, "A1   ");                   // série
            Escrever(54, "20240315");                // data de emissão, yyyyMMdd
            Escrever(71, "12345678000190");          // CNPJ do prestador
            Escrever(85, "PRESTADORA DE SERVICOS LTDA");
            Escrever(419, situacao);
            Escrever(448, "000000000012345");        // valor dos serviços, 2 casas implícitas
            Escrever(483, "0500");                   // alíquota do ISS
            Escrever(487, "000000000000617");        // valor do ISS
            return new string(linha);
        }

        [Fact]
        public void LeOsRegistrosTipo2PelasPosicoesDoLayout()
        {
            File.WriteAllLines(_arquivo, new[] { Linha('1', "T"), Linha('2', "T"), Linha('9', "T") });

            var notas = new LeitorArquivoImportacaoNfsePaulistana().ObterListaNfseImportar(_arquivo, 0);

            var nota = Assert.Single(notas);
            var paulistana = Assert.IsType<ArquivoImportacaoNfsePaulistana>(nota);
            Assert.Equal(1234L, paulistana.NumeroDocumento);
            Assert.Equal("A1", paulistana.Serie);
            Assert.Equal(new DateTime(2024, 3, 15), paulistana.DataEmissao);
            Assert.Equal("12345678000190", paulistana.CnpjFornecedor);
            Assert.Equal("PRESTADORA DE SERVICOS LTDA", paulistana.NomeFornecedor);
            Assert.Equal(123.45, paulistana.ValorUnitario, 2);
            Assert.Equal(5.00, paulistana.AliquotaISS, 2);
            Assert.Equal(6.17, paulistana.ValorISS, 2);
            Assert.True(paulistana.IsImportarNfse());
        }

        [Fact]
        public void NotaCanceladaELidaMasNaoEImportada()
        {
            File.WriteAllLines(_arquivo, new[] { Linha('2', "C") });

            var nota = new LeitorArquivoImportacaoNfsePaulistana().ObterListaNfseImportar(_arquivo, 0).Single();

            Assert.Equal("C", ((ArquivoImportacaoNfsePaulistana)nota).Situacao);
            Assert.False(nota.IsImportarNfse());
        }
    }
}
