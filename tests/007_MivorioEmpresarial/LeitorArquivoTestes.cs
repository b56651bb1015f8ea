/*
 * Builds fixed-position NFS-e lines and XML documents in a temporary file and checks what the
 * import readers return from them. The Paulistana tests write lines with `Linha`, which places
 * each field at its 1-based layout column. The national-standard and Belo Horizonte tests write
 * whole XML documents instead. Every test runs in pt-BR and writes to its own file; xUnit makes a
 * new instance for each test, so the constructor and `Dispose` wrap every test and put the culture
 * and the disk back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada;
using Faturamento = Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.LeitorArquivo
{
    /// <summary>
    /// O arquivo posicional da NFS-e Paulistana (layout 0) lido pelo LeitorArquivo genérico, pelas
    /// posições que os atributos TipoCampoRegistro/TipoRegistroArquivo da classe declaram.
    /// </summary>
    public class LeitorArquivoTestes : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance its own file, so tests never share or
        /// overwrite one another's input.
        /// </summary>
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "nfse-paulistana-" + Guid.NewGuid().ToString("N") + ".txt");
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the culture from
        /// before the switch to pt-BR, and `Dispose` restores it.
        /// </summary>
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public LeitorArquivoTestes()
        {
            // O programa roda em pt-BR (Bootstrapper): datas e valores do arquivo são lidos nela.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// xUnit calls this after each test. `File.Delete` does not throw when the file was never
        /// written.
        /// </summary>
        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
            File.Delete(_arquivo);
        }

        /// <summary>Linha de 1872 posições com cada campo na coluna (1-based) do layout.</summary>
        private static string Linha(char tipo, string situacao)
        {
            // Every column the test does not write stays a space, so fields left out of a line
            // read as blank.
            var linha = new string(' ', 1872).ToCharArray();
            // Turns the 1-based layout column into a 0-based array index: column 37 writes from
            // index 36. A value that runs past position 1872 makes `CopyTo` throw.
            void Escrever(int coluna, string valor) => valor.CopyTo(0, linha, coluna - 1, valor.Length);

            Escrever(1, tipo.ToString());
            Escrever(2, "00001234");                 // número do documento
            Escrever(37, "A1   ");                   // série
            Escrever(54, "20240315");                // data de emissão, yyyyMMdd
            Escrever(71, "12345678000190");          // CNPJ do prestador
            Escrever(85, "PRESTADORA DE SERVICOS LTDA");
            // The situation at column 419 is the only field the tests vary: "T" is imported and
            // "C" is read but not imported.
            Escrever(419, situacao);
            // With two implied decimals, 12345 reads as 123.45, the `ValorUnitario` asserted
            // below.
            Escrever(448, "000000000012345");        // valor dos serviços, 2 casas implícitas
            // "0500" becomes the 5.00 ISS rate and "000000000000617" the 6.17 ISS value, by the
            // same two implied decimals.
            Escrever(483, "0500");                   // alíquota do ISS
            Escrever(487, "000000000000617");        // valor do ISS
            return new string(linha);
        }

        [Fact]
        public void LeOsRegistrosTipo2PelasPosicoesDoLayout()
        {
            // Lines of type 1 and type 9 wrap a single type-2 line, and only the type-2 line comes
            // back as a note.
            File.WriteAllLines(_arquivo, new[] { Linha('1', "T"), Linha('2', "T"), Linha('9', "T") });

            var notas = new LeitorArquivoImportacaoNfsePaulistana().ObterListaNfseImportar(_arquivo, 0);

            var nota = Assert.Single(notas);
            var paulistana = Assert.IsType<ArquivoImportacaoNfsePaulistana>(nota);
            Assert.Equal(1234L, paulistana.NumeroDocumento);
            // The series is written as "A1" plus three spaces of padding and comes back trimmed.
            Assert.Equal("A1", paulistana.Serie);
            Assert.Equal(new DateTime(2024, 3, 15), paulistana.DataEmissao);
            Assert.Equal("12345678000190", paulistana.CnpjFornecedor);
            Assert.Equal("PRESTADORA DE SERVICOS LTDA", paulistana.NomeFornecedor);
            // Values are doubles, so they are compared to two decimal places and not exactly.
            Assert.Equal(123.45, paulistana.ValorUnitario, 2);
            Assert.Equal(5.00, paulistana.AliquotaISS, 2);
            Assert.Equal(6.17, paulistana.ValorISS, 2);
            Assert.True(paulistana.IsImportarNfse());
        }

        [Fact]
        public void LinhaEmBrancoNoArquivoEPulada()
        {
            // The empty string between the lines is the blank line the reader must skip without
            // failing or adding a note.
            File.WriteAllLines(_arquivo, new[] { Linha('1', "T"), "", Linha('2', "T") });

            var nota = Assert.Single(new LeitorArquivoImportacaoNfsePaulistana().ObterListaNfseImportar(_arquivo, 0));

            Assert.Equal(1234L, ((ArquivoImportacaoNfsePaulistana)nota).NumeroDocumento);
        }

        [Fact]
        public void NotaCanceladaELidaMasNaoEImportada()
        {
            // A cancelled type-2 line still yields a note object; only `IsImportarNfse` turns it
            // down.
            File.WriteAllLines(_arquivo, new[] { Linha('2', "C") });

            var nota = new LeitorArquivoImportacaoNfsePaulistana().ObterListaNfseImportar(_arquivo, 0).Single();

            Assert.Equal("C", ((ArquivoImportacaoNfsePaulistana)nota).Situacao);
            Assert.False(nota.IsImportarNfse());
        }

        /// <summary>NFS-e do padrão nacional com ISS retido: base, alíquota e valor ficam no valores do infNFSe.</summary>
        private const string NfseNacionalIssRetido =
            "<NFSe xmlns=\"http://www.sped.fazenda.gov.br/nfse\" versao=\"1.00\"><infNFSe Id=\"NFS4205407123\"><nNFSe>123</nNFSe>" +
            "<emit><CPF>12345678909</CPF><xNome>Prestador Pessoa Fisica</xNome></emit>" +
            "<valores><vBC>1000.00</vBC><pAliqAplic>2.00</pAliqAplic><vISSQN>20.00</vISSQN><vLiq>980.00</vLiq></valores>" +
            "<DPS versao=\"1.00\"><infDPS Id=\"DPS1\"><dhEmi>2026-03-10T10:00:00</dhEmi><serie>1</serie><dCompet>2026-03-10</dCompet>" +
            "<serv><cServ><cTribNac>010101</cTribNac><xDescServ>Consultoria</xDescServ></cServ></serv>" +
            "<valores><vServPrest><vServ>1000.00</vServ></vServPrest><trib><tribMun><tribISSQN>1</tribISSQN><tpRetISSQN>2</tpRetISSQN></tribMun></trib></valores>" +
            "</infDPS></DPS></infNFSe></NFSe>";

        /// <summary>
        /// Base, rate and ISS value are read from the `valores` of `infNFSe`. With tpRetISSQN 2 in
        /// the DPS, the reader reports ISSRetido "S". A `CPF` provider gives TipoCpfCnpj "1".
        /// </summary>
        [Fact]
        public void NfseNacionalDeEntradaLeIssRetidoDoInfNfseEOPrestadorComCpf()
        {
            File.WriteAllText(_arquivo, NfseNacionalIssRetido);

            var nota = new LeitorArquivoImportacaoNfseNacional().ObterListaNfseImportar(_arquivo, 0).Single();

            Assert.Equal(("S", 1000.0, 2.0, 20.0), (nota.DadosRetidos.ISSRetido, nota.DadosRetidos.ValorBaseCalculoISS, nota.DadosRetidos.AliquotaISS, nota.DadosRetidos.ValorISS));
            Assert.Equal(("12345678909", "1"), (nota.CnpjFornecedor, nota.TipoCpfCnpj));
        }

        /// <summary>
        /// Uses the same XML as the entry test, so the billing reader must take the retained ISS
        /// from the same place.
        /// </summary>
        [Fact]
        public void NfseNacionalDeFaturamentoLeIssRetidoDoInfNfse()
        {
            File.WriteAllText(_arquivo, NfseNacionalIssRetido);

            var nota = new Faturamento.LeitorArquivoImportacaoNfseNacional().ObterListaNfseImportar(_arquivo, 0).Single();

            Assert.Equal(("S", 1000.0, 2.0, 20.0), (nota.DadosRetidos.ISSRetido, nota.DadosRetidos.ValorBaseCalculoISS, nota.DadosRetidos.AliquotaISS, nota.DadosRetidos.ValorISS));
        }

        [Fact]
        public void NfseBeloHorizonteLeRuaENumeroDoEnderecoDoPrestador()
        {
            // The ABRASF `Endereco` element holds a nested `Endereco` for the street, beside
            // `Numero`. The reader must take these two from inside it.
            File.WriteAllText(_arquivo,
                "<CompNfse xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Nfse><InfNfse><Numero>202600000000077</Numero><DataEmissao>2026-03-10T10:00:00</DataEmissao>" +
                "<Servico><Valores><ValorServicos>1000.00</ValorServicos></Valores><ItemListaServico>1.01</ItemListaServico><Discriminacao>Consultoria</Discriminacao></Servico>" +
                "<PrestadorServico><IdentificacaoPrestador><Cnpj>12345678000190</Cnpj><InscricaoMunicipal>111</InscricaoMunicipal></IdentificacaoPrestador>" +
                "<RazaoSocial>Prestadora Ltda</RazaoSocial><Endereco><Endereco>Rua das Flores</Endereco><Numero>150</Numero><Bairro>Centro</Bairro>" +
                "<CodigoMunicipio>3106200</CodigoMunicipio><Uf>MG</Uf><Cep>30110000</Cep></Endereco></PrestadorServico></InfNfse></Nfse></CompNfse>");

            var nota = new LeitorArquivoImportacaoNfseBeloHorizonte().ObterListaNfseImportar(_arquivo, 0).Single();

            Assert.Equal(("Rua das Flores", "150"), (nota.EnderecoFornecedor, nota.NumeroFornecedor));
        }
    }
}
