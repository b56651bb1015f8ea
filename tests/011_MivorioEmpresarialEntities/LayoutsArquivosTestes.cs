/*
 * Checks that fixed-width and delimited record classes write their lines column by column, and
 * that the file reader parses fixed positions back into objects. Each fact fills a record with
 * sample values and spells out the full expected line from zero-padded numbers, right-padded texts
 * and blank runs. It asserts the expected length against the layout's width, then compares it with
 * the record's Gerar or Generate output through CompararColunas. A data-driven theory checks one
 * field per layout family by slicing the generated line at a 1-based column. The last two facts
 * feed text lines to Leitor and read records by their leading identifier.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros;
using Mivorio.Empresarial.Entities.Exportacoes.Boletos.Uniprime;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.Inter;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan;
using Mivorio.Empresarial.Entities.Importacoes.Aidf;
using Mivorio.GeradorArquivoTexto;
using Mivorio.LeitorArquivo;
using Mivorio.LeitorArquivo.Enumeradores;
using Xunit;
using HeaderArquivoSafra = Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Arquivo.HeaderArquivo;
using Ailos = Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos;
using BancoDoBrasil = Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos;
using Banrisul = Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul;
using Itau = Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos;
using ItauLote = Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Lote;
using Safra = Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos;
using Santander = Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos;
using Sicoob = Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegementoJJ52;
using SicoobDda = Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Sicredi = Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi;
using SantanderRemessa = Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander;
using UniprimeDda = Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime;

namespace Mivorio.Empresarial.Tests.Entities
{
    /// <summary>
    /// Cada layout gerado e comparado coluna a coluna com as posições dos seus atributos
    /// (início contado de 1, fim exclusivo).
    /// </summary>
    public class LayoutsArquivosTestes
    {
        /// <summary>
        /// Reports the first differing column, counted from 1, instead of a whole-line diff. For
        /// each expected position it asserts that the generated line reaches that index and holds
        /// the same character, and names "fim da linha" when the generated line is too short.
        /// </summary>
        private static void CompararColunas(string esperado, string linha)
        {
            for (var i = 0; i < esperado.Length; i++)
                Assert.True(i < linha.Length && esperado[i] == linha[i],
                    $"coluna {i + 1}: esperado '{esperado[i]}', gerado '{(i < linha.Length ? linha[i].ToString() : "fim da linha")}'");
            // Runs after the loop so that a generated line matching every expected column but
            // carrying extra characters still fails; a shorter line has already failed inside the
            // loop.
            Assert.Equal(esperado.Length, linha.Length);
        }

        /// <summary>
        /// Blank and zero runs of a given width, used to spell out empty or filler fields in the
        /// expected lines.
        /// </summary>
        private static string Brancos(int quantidade) => new string(' ', quantidade);
        private static string Zeros(int quantidade) => new string('0', quantidade);

        [Fact]
        public void HeaderArquivoDdaSafraComLadoPadEsquerdoEDireito()
        {
            var header = new HeaderArquivoSafra
            {
                TipoInscricaoEmpresa = "2",
                NumeroInscricaoEmpresa = "345678000190",
                CodigoConvenioBanco = "CONV1",
                CodigoAgenciaMantenedoraConta = "123",
                NumeroDigitoVerificadorAgencia = "4",
                NumeroContaCorrente = "98765",
                NumeroDigitoVerificadorConta = "1",
                NomeEmpresa = "MIVORIO LTDA",
                NomeBanco = "BANCO SAFRA",
                DataGeracao = "05032024",
                HoraGeracao = "101500",
                Sequencial = "7"
            };

            // Numbers are left-padded with zeros to their width and texts right-padded with
            // blanks. "345678000190" becomes "00345678000190" in 14 columns, agency "123" becomes
            // "00123", account "98765" fills 12 digits and Sequencial "7" becomes "000007". The
            // company and bank names each fill 30 columns.
            var esperado = "422" + "0000" + "0" + Brancos(9) + "2" + "00345678000190" + "CONV1".PadRight(20) +
                "00123" + "4" + "000000098765" + "1" + " " + "MIVORIO LTDA".PadRight(30) + "BANCO SAFRA".PadRight(30) +
                Brancos(10) + "1" + "05032024" + "101500" + "000007" + "103" + "00000" + Brancos(20) + Brancos(20) + Brancos(29);

            // Guards the expected string itself: a miscounted width in the concatenation fails
            // here, before any column is compared, instead of being blamed on the generator.
            Assert.Equal(240, esperado.Length);
            CompararColunas(esperado, header.Gerar());
        }

        [Fact]
        public void DetalheCnab400InterComCamposVaziosMantemAsColunas()
        {
            // String-typed values are still padded as numbers where the layout says so:
            // ValorTitulo "15075" becomes "0000000015075" in 13 digits and PercentualMulta "200"
            // becomes "0200". NumeroControleParticipante is text and is right-padded to 25.
            // DataVencimentoTitulo is written as six digits, day, month, year, giving "100424".
            var detalhe = new DetalheRemessaInter
            {
                IdentificacaoEmpresaBeneficiariaBanco = "0001234567",
                NumeroControleParticipante = "CR00001230000001",
                CampoMulta = 2,
                ValorMulta = "150",
                PercentualMulta = "200",
                NumeroDocumento = "4567",
                DataVencimentoTitulo = new DateTime(2024, 4, 10),
                ValorTitulo = "15075",
                DataLimitePagamento = 30,
                DataEmissaoTitulo = "050324",
                IdentificacaoInscricaoPagador = 2,
                NumeroInscricaoPagador = "12345678000190",
                NomePagador = "CLIENTE TESTE",
                EnderecoCompleto = "RUA A, 100",
                CEP = "01310",
                SufixoCEP = "100",
                NumeroSequencialRegistro = 2
            };

            // DataMulta, ValorDiaAtraso, DataMora, ValorDesconto ... e PrimeiraMensagem ficam vazios:
            // cada um ocupa a sua largura com o caracter de preenchimento.
            var esperado = "1" + Brancos(19) + "00000000001234567" + "CR00001230000001".PadRight(25) + Brancos(3) +
                "2" + "0000000000150" + "0200" + Brancos(6) + Zeros(11) + Brancos(8) + "01" + "0000004567" +
                "100424" + "0000000015075" + "30" + Brancos(6) + "99" + "N" + "050324" + Brancos(3) + "0" +
                Zeros(13) + Zeros(4) + Brancos(6) + "0" + Zeros(13) + Zeros(4) + Zeros(6) + Zeros(13) + "02" +
                "12345678000190" + "CLIENTE TESTE".PadRight(40) + "RUA A, 100".PadRight(40) + "01310" + "100" +
                Brancos(70) + "000002";

            Assert.Equal(400, esperado.Length);
            CompararColunas(esperado, detalhe.Gerar());
        }

        [Fact]
        public void RemessaUniprimeHeaderEDetalheComValoresDecimaisImplicitosEDatasDeSeisDigitos()
        {
            // CodigoEmpresa 4321 is written zero-padded to 20 digits and NumeroSequencialRemessa
            // 12 to 7 digits. The header's own record sequence comes out as "000001" without being
            // set.
            var header = new HeaderUniprime
            {
                CodigoEmpresa = 4321,
                NomeEmpresa = "MIVORIO LTDA",
                DataGravacaoArquivo = new DateTime(2024, 3, 5),
                NumeroSequencialRemessa = 12
            };
            // Decimal values carry two implied decimals and no separator: PercentualMulta 2.00
            // becomes "0200", ValorTitulo 150.75 becomes "0000000015075" and ValorDesconto 1234.5
            // becomes "0000000123450". Here NumeroDocumento is text and is right-padded to 10
            // columns.
            var detalhe = new DetalhesUniprime
            {
                IdentificacaoEmpresaBeneficiariaBanco = "0090001234567",
                NumeroControleParticipante = "CR00001230000001",
                CampoMulta = 2,
                PercentualMulta = 2.00m,
                IdentificacaoTituloBanco = "12345",
                DigitoAutoReferenciaNumeroBancario = "P",
                CondicaoImpressaoPapeletaCobranca = 2,
                NumeroDocumento = "4567",
                DataVencimentoTitulo = new DateTime(2024, 4, 10),
                ValorTitulo = 150.75m,
                DataEmissaoTitulo = new DateTime(2024, 3, 5),
                ValorMoraDiaAtraso = 0,
                DataLimiteConcessaoDesconto = new DateTime(2024, 4, 10),
                ValorDesconto = 1234.5m,
                ValorAbatimento = 0,
                TipoInscricaoPagador = 2,
                NumeroInscricaoPagador = "12345678000190",
                NomePagador = "CLIENTE TESTE",
                EnderecoPagador = "RUA A, 100",
                CepPagador = "01310100",
                BairroPagador = "CENTRO",
                CidadePagador = "SAO PAULO",
                UfPagador = "SP",
                NumeroSequencialRegistro = 2
            };

            var esperadoHeader = "0" + "1" + "REMESSA" + "01" + "COBRANCA".PadRight(15) + "4321".PadLeft(20, '0') +
                "MIVORIO LTDA".PadRight(30) + "084" + "UNIPRIME".PadRight(15) + "050324" + Brancos(8) + "MX" +
                "0000012" + Brancos(277) + "000001";
            var esperadoDetalhe = "1" + Brancos(19) + "00000090001234567" + "CR00001230000001".PadRight(25) + "084" +
                "2" + "0200" + "00000012345" + "P" + Brancos(10) + "2" + Brancos(15) + "01" + "4567".PadRight(10) +
                "100424" + "0000000015075" + Brancos(8) + "01" + "N" + "050324" + "0000" + Zeros(13) + "100424" +
                "0000000123450" + Zeros(13) + Zeros(13) + "02" + "12345678000190" + "CLIENTE TESTE".PadRight(40) +
                "RUA A, 100".PadRight(40) + Brancos(12) + "01310100" + "CENTRO".PadRight(20) + "SAO PAULO".PadRight(38) +
                "SP" + "000002";

            // Both layouts are 400 columns wide; these checks catch a miscounted expected string
            // before the comparison.
            Assert.Equal(400, esperadoHeader.Length);
            Assert.Equal(400, esperadoDetalhe.Length);
            CompararColunas(esperadoHeader, header.Generate());
            CompararColunas(esperadoDetalhe, detalhe.Generate());
        }

        [Fact]
        public void RegistroC870DoSpedSaiDelimitadoComQuantidadeEmVirgula()
        {
            // C870 is a delimited record rather than a fixed-width one, so fields keep their
            // natural length and QuantidadeItem 1234.5 is written with three decimals, as
            // "1234,500".
            var registro = new RegistroC870
            {
                CodigoItem = 123,
                QuantidadeItem = 1234.5m,
                UnidadeItem = "UN",
                CodigoSituaçãoTributariaICMS = "060",
                CodigoFiscalOperacaoPrestacao = "5405"
            };

            // O programa roda em pt-BR (Bootstrapper), e o gerador formata os decimais pela cultura.
            var cultura = Thread.CurrentThread.CurrentCulture;
            // The thread culture is set before the call and put back in finally, so a failing
            // assertion does not leave pt-BR on the thread for tests that run after it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                // Como BlocoC.CriarRegistrosC870 chama: separador "|" no início e no fim.
                Assert.Equal("|C870|123|1234,500|UN|060|5405|", registro.Generate("", "|", true, true));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void RegistroC870DoSpedSaiComQuantidadeEmVirgulaTambemEmOutraCultura()
        {
            var registro = new RegistroC870 { CodigoItem = 123, QuantidadeItem = 1234.5m, UnidadeItem = "UN", CodigoSituaçãoTributariaICMS = "060", CodigoFiscalOperacaoPrestacao = "5405" };

            // Uma tarefa em segundo plano não herda o pt-BR do Bootstrapper.
            var cultura = Thread.CurrentThread.CurrentCulture;
            // en-US writes a period as its decimal separator, yet the expected text still has
            // "1234,500", so the quantity must come out the same whatever the thread culture is.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal("|C870|123|1234,500|UN|060|5405|", registro.Generate("", "|", true, true));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void LocalEntregaSiproquimTiraAPontuacaoDoCnpj()
        {
            // CpfCnpj arrives punctuated and the generator keeps only its 14 digits, while Cep
            // keeps its hyphen and is right-padded to 10 columns like any text.
            var local = new LocalEntregaTER
            {
                CpfCnpj = "12.345.678/0001-90",
                RazaoSocial = "ARMAZEM GERAL",
                Endereco = "RODOVIA BR 101",
                Cep = "88000-000",
                Numero = "10",
                Complemento = "GALPAO 2",
                Bairro = "DISTRITO",
                Uf = "SC",
                Municipio = "4205407"
            };

            // The widths add to 231: 3 for "TER", 14 for the document, 70 each for name and
            // address, then 10, 5, 20, 30, 2 and 7.
            var esperado = "TER" + "12345678000190" + "ARMAZEM GERAL".PadRight(70) + "RODOVIA BR 101".PadRight(70) +
                "88000-000".PadRight(10) + "10".PadRight(5) + "GALPAO 2".PadRight(20) + "DISTRITO".PadRight(30) + "SC" +
                "4205407";

            Assert.Equal(231, esperado.Length);
            CompararColunas(esperado, local.Generate());
        }

        [Fact]
        public void SegmentoJ52DdaSantanderComNumerosZeradosAEsquerdaENomesAlinhadosAEsquerda()
        {
            // NumeroLote 1 becomes "0001" and NumeroSequencialRegistroLote 2 becomes "00002". The
            // 14-digit registrations fill 15 columns with one leading zero, and the 11-digit one
            // fills them with four. CodigoMovimentoRemessa " " becomes two blanks.
            var j52 = new Santander.SegmentoJ52
            {
                NumeroLote = 1,
                NumeroSequencialRegistroLote = 2,
                CodigoMovimentoRemessa = " ",
                PagadorInscricaoTipo = 2,
                PagadorInscricaoNumero = "12345678000190",
                PagadorNome = "MIVORIO LTDA",
                BeneficiarioInscricaoTipo = 1,
                BeneficiarioInscricaoNumero = "12345678901",
                BeneficiarioNome = "FORNECEDOR SA",
                PagadorrInscricaoTipo = 2,
                PagadorrInscricaoNumero = "12345678000190",
                PagadorrNome = "MIVORIO LTDA"
            };

            // Banco 033, lote 0001, registro 3, sequencial 00002, "J", branco, movimento, 52, pagador,
            // beneficiário, sacador avalista e os 53 brancos do fim.
            var esperado = "033" + "0001" + "3" + "00002" + "J" + " " + Brancos(2) + "52" +
                "2" + "012345678000190" + "MIVORIO LTDA".PadRight(40) +
                "1" + "000012345678901" + "FORNECEDOR SA".PadRight(40) +
                "2" + "012345678000190" + "MIVORIO LTDA".PadRight(40) + Brancos(53);

            Assert.Equal(240, esperado.Length);
            CompararColunas(esperado, j52.Gerar());
        }

        [Fact]
        public void DadosCadastraisTerceiroBelvevikSemInscricaoEstadualNemCnaeSaiComBrancos()
        {
            // NR_IE nulo: o Dapper não chama o setter, e a linha sai com a inscrição em branco.
            var terceiro = new DadosCadastraisTerceiro { CnpjCpf = "12.345.678/0001-90", Cep = "88000000" };

            // Only CnpjCpf and Cep are set; every other field must still take its full width so
            // the line keeps its 602 columns.
            var linha = terceiro.Gerar();

            Assert.Equal(602, linha.Length);
            // Substring uses 0-based indexes, so index 425 for 20 characters covers columns 426 to
            // 445, the state registration. That field must be blank rather than shifted or
            // missing.
            Assert.Equal(Brancos(20), linha.Substring(425, 20));
            // Index 465 for 10 characters covers columns 466 to 475, the CNAE field named in the
            // test, which must also be blank when unset.
            Assert.Equal(Brancos(10), linha.Substring(465, 10));
        }

        /// <summary>
        /// Each row gives a label for the failure message, a record with a few fields set, the
        /// 1-based column where the checked text starts, and that text. For example, an int CEP
        /// 1310100 must read "01310100" at column 213. A string movement code "1" must read "01"
        /// followed by the fixed "52" at column 16. A count of 3 must read "000003" at column 2.
        /// Records with nothing set still write their fixed code, lot and record type at column 1.
        /// </summary>
        public static IEnumerable<object[]> CamposDeCadaFamilia => new[]
        {
            new object[] { "Itaú A", new Itau.SegmentoA { NomeFavorecido = "FORNECEDOR SA" }, 44, "FORNECEDOR SA".PadRight(30) },
            new object[] { "Itaú lote CEP", new ItauLote.HeaderLote { Cep = 1310100 }, 213, "01310100" },
            new object[] { "Itaú J", new Itau.SegmentoJ { NomeFavorecido = "FORNECEDOR SA" }, 62, "FORNECEDOR SA".PadRight(30) },
            new object[] { "Sicoob J", new Sicoob.SegmentoJ { NomeCedente = "FORNECEDOR SA" }, 62, "FORNECEDOR SA".PadRight(30) },
            new object[] { "Sicoob W", new SicoobDda.SegmentoW { NumeroLote = 1, Sequencial = 7 }, 1, "756" + "0001" + "3" + "00007" },
            new object[] { "Sicoob header", new SicoobDda.HeaderBancoSicoob(), 1, "756" + "0000" + "0" },
            new object[] { "Ailos J-52", new Ailos.SegmentoJ52 { TipoIncricaoPagador = "2", NumeroIncricaoPagador = "12345678000190", NomePagador = "MIVORIO LTDA" }, 20, "2" + "012345678000190" + "MIVORIO LTDA".PadRight(40) },
            // Santander N1 is written from the line's column 111: its column 31 is the line's 141.
            new object[] { "Santander N1", new Santander.SegmentoN1 { CodigoReceitaTributo = "2100", IdentificacaoContribuinte = "12345678000190",
                CodigoIdentificacaoTributo = "17", DataEmissao = "032026", ValorPrevistoPagamentoInss = "0", ValorOutrasEntidades = "1234", AtualizacaoMonetaria = "150" }, 31, Zeros(15) + "000000000001234" + "000000000000150" },
            new object[] { "Banco do Brasil N", new BancoDoBrasil.SegmentoN { NomeEmpresa = "MIVORIO LTDA" }, 58, "MIVORIO LTDA".PadRight(30) },
            // Banco do Brasil N1 also starts at the line's column 111: its column 46 is the line's 156.
            new object[] { "Banco do Brasil N1", new BancoDoBrasil.SegmentoN1 { ValorOutrasEntidades = "1234", AtualizacaoMonetaria = "150" }, 46, "000000000001234" + "000000000000150" },
            new object[] { "Banrisul lote", new Banrisul.HeaderLoteBancoBanrisul { NomeEmpresa = "MIVORIO LTDA" }, 73, "MIVORIO LTDA".PadRight(30) },
            new object[] { "Safra J-52", new Safra.SegmentoJ52 { PagadorrInscricaoNumero = "12345678000190", PagadorrNome = "MIVORIO LTDA" }, 133, "012345678000190" + "MIVORIO LTDA".PadRight(40) },
            new object[] { "Safra J-52 movimento", new Safra.SegmentoJ52 { CodigoMovimentoRemessa = "1" }, 16, "01" + "52" },
            new object[] { "Sicredi O", new Sicredi.SegmentoO { CodigoInstrucaoMovimento = 5 }, 16, "05" },
            new object[] { "Sicredi O banco", new Sicredi.SegmentoO(), 1, "748" },
            new object[] { "Sicredi O seu número", new Sicredi.SegmentoO { SeuNumero = "12345678901234567890", NossoNumero = "N" }, 123, "12345678901234567890" + "N".PadRight(20) },
            new object[] { "Sicredi header", new Sicredi.HeaderArquivo(), 1, "748" + "0000" + "0" },
            new object[] { "Inter 400", new TrailerRemessaInter { QuantidadeBoleto = 3 }, 2, "000003" },
            new object[] { "Santander remessa lote", new SantanderRemessa.HeaderLote { NumeroInscricaoEmpresa = "12345678000190" }, 19, "012345678000190" },
            new object[] { "JPMorgan 400", new DetalheRemessaJPMorgan { ValorDesconto = "1050" }, 180, "0000000001050" },
            new object[] { "Siproquim MVI", new MovimentacaoInternacionalProdutosQuimicosMVI { IdPaisAdquirente = 5, RazaoSocial = "IMPORTADORA SA" }, 5, "005" + "IMPORTADORA SA".PadRight(69) },
            new object[] { "Uniprime B", new UniprimeDda.SegmentoB(), 1, "084" }
        };

        /// <summary>
        /// Um campo de cada família de layouts: números com zeros à esquerda, texto com brancos à
        /// direita (coluna contada de 1).
        /// </summary>
        [Theory]
        [MemberData(nameof(CamposDeCadaFamilia))]
        public void CadaFamiliaZeraNumerosAEsquerdaEAlinhaTextoAEsquerda(string familia, ConteudoLinha linha, int coluna, string esperado)
        {
            // coluna - 1 turns the 1-based column into Substring's 0-based index. If the generated
            // line is shorter than the slice, Substring throws and the row fails with that
            // exception instead of the label.
            Assert.True(esperado == linha.Gerar().Substring(coluna - 1, esperado.Length), familia);
        }

        [Fact]
        public void LeitorArquivoLeCabecalhoEDetalhesAidfPelasPosicoesInclusivas()
        {
            // One 15-column header, two 20-column details and a trailer line; the second detail's
            // verification code is right-padded with two blanks.
            var linhas = new[]
            {
                "H" + "12345678".PadRight(14),
                "D" + "00000042" + "X" + "ABCD123456",
                "D" + "00000043" + "X" + "EFGH7890  ",
                "T"
            };

            // LerDados takes only the lines whose identifier text is "H", so the details and the
            // "T" line are skipped, and Single requires exactly one header.
            var cabecalho = new Leitor(linhas).LerDados<CabecalhoAidfSiappa>("H", TipoIdentificacao.Texto).Single();
            var dados = new Leitor(linhas).LerDados<DadosAidfSiappa>("D", TipoIdentificacao.Texto).ToList();

            Assert.Equal("12345678", cabecalho.InscricaoMunicipal);
            // "00000042" and "00000043" are parsed into the int SequencialRps, which drops the
            // leading zeros.
            Assert.Equal(new[] { 42, 43 }, dados.Select(x => x.SequencialRps));
            // The trailing blanks of "EFGH7890  " do not reach the value, so text fields come back
            // without their right padding.
            Assert.Equal(new[] { "ABCD123456", "EFGH7890" }, dados.Select(x => x.CodigoVerificacao));
        }

        [Fact]
        public void LeitorArquivoRecusaLetrasNumCampoNumerico()
        {
            // The sequence field holds "0000A042", with a letter where the numeric field needs
            // digits.
            var linhas = new[] { "D" + "0000A042" + "X" + "ABCD123456" };

            // ToList inside the lambda forces the lines to be read within Assert.Throws, so the
            // FormatException is caught there even if LerDados yields its results lazily.
            Assert.Throws<FormatException>(() => new Leitor(linhas).LerDados<DadosAidfSiappa>("D", TipoIdentificacao.Texto).ToList());
        }
    }
}
