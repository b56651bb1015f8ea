/*
 * Checks the fixed-width text generator against a 400-column remittance layout. Each record's
 * Gerar pads every field to its width. A GeradorArquivo subclass writes its line properties in
 * declaration order and expands a ListaConteudo into one line per item. The expected lines are
 * built by hand from padded pieces, so a mismatch can be reported by column.
 */
using System;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime;
using Mivorio.GeradorArquivoTexto;
using Xunit;

namespace Mivorio.Empresarial.Tests.GeradorArquivoTexto
{
    public class ConteudoLinhaTestes
    {
        private static string Brancos(int quantidade) => new string(' ', quantidade);
        private static string Zeros(int quantidade) => new string('0', quantidade);

        /// <summary>
        /// Only the company code, name, recording date and sequence are set here. The other header
        /// fields appear in the expected line as fixed text.
        /// </summary>
        private static HeaderRemessaUniprime Header() => new HeaderRemessaUniprime
        {
            CodigoEmpresa = 12345,
            NomeEmpresa = "MIVORIO LTDA",
            DataGravacaoArquivo = new DateTime(2024, 3, 5),
            NumeroSequencialRegistro = 1
        };

        // Posições do layout de 400 colunas: início contado de 1, fim exclusivo.
        private static readonly string HeaderEsperado = "0" + "1" + "REMESSA" + "01" + "COBRANCA".PadRight(15) +
            "12345".PadLeft(20, '0') + "MIVORIO LTDA".PadRight(30) + "084" +
            "SISPRIME".PadRight(15) + "050324" + Brancos(8) + "MX" + "0000001" +
            Brancos(277) + "000001";

        [Fact]
        public void HeaderRemessaUniprimeSaiComCadaCampoNaSuaPosicao()
        {
            var linha = Header().Gerar();

            Assert.Equal(400, HeaderEsperado.Length);
            // Compares one column at a time, so a failure names the first wrong 1-based column and
            // what was generated there. A generated line that is too short reports 'fim da linha'.
            for (var i = 0; i < HeaderEsperado.Length; i++)
                Assert.True(i < linha.Length && HeaderEsperado[i] == linha[i], $"coluna {i + 1}: esperado '{HeaderEsperado[i]}', gerado '{(i < linha.Length ? linha[i].ToString() : "fim da linha")}'");
            // The loop never looks past column 400, so this check catches a generated line that is
            // too long.
            Assert.Equal(400, linha.Length);
        }

        /// <summary>Um arquivo de remessa como classe de linhas: header, lista de detalhes e trailer.</summary>
        private class ArquivoRemessaUniprime : GeradorArquivo
        {
            public ArquivoRemessaUniprime() : base("", true)
            {
            }

            public HeaderRemessaUniprime Header { get; set; }
            /// <summary>
            /// The two details sit between the header and the trailer, and each item becomes its
            /// own line in list order.
            /// </summary>
            public ListaConteudo<DetalheRemessaUniprime> Detalhes { get; set; }
            public TrailerRemessaUniprime Trailer { get; set; }
        }

        [Fact]
        public void GeradorArquivoEscreveAsLinhasDaClasseNaOrdemDasPropriedades()
        {
            var arquivo = new ArquivoRemessaUniprime
            {
                Header = Header(),
                Detalhes = new ListaConteudo<DetalheRemessaUniprime>
                {
                    new DetalheRemessaUniprime { NumeroControleParticipante = "CR1", NomePagador = "CLIENTE A", NumeroSequencialRegistro = 2 },
                    new DetalheRemessaUniprime { NumeroControleParticipante = "CR2", NomePagador = "CLIENTE B", NumeroSequencialRegistro = 3 }
                },
                Trailer = new TrailerRemessaUniprime { NumeroSequencialRegistro = 4 }
            };

            // Detalhe com só o controle, o nome e o sequencial: os demais campos vazios ocupam a sua
            // largura (datas vazias como 010101).
            string Detalhe(string controle, string nome, string sequencial) =>
                "1" + Brancos(19) + Zeros(17) + controle.PadRight(25) + "084" + "0" + Zeros(4) + Zeros(11) + " " + Brancos(10) +
                "0" + Brancos(15) + "01" + Brancos(10) + "010101" + Zeros(13) + Brancos(8) + "01" + "N" + "010101" + Zeros(4) +
                Zeros(13) + Zeros(6) + Zeros(13) + Brancos(13) + Zeros(13) + "00" + Zeros(14) + nome.PadRight(40) + Brancos(40) +
                Brancos(12) + Zeros(8) + Brancos(20) + Brancos(38) + Brancos(2) + sequencial;

            // Cada linha é seguida da quebra que o gerador escreve (o caractere de nova linha).
            var esperado = HeaderEsperado + "\n" + Detalhe("CR1", "CLIENTE A", "000002") + "\n" +
                Detalhe("CR2", "CLIENTE B", "000003") + "\n" + "9" + Brancos(393) + "000004" + "\n";

            // Four lines of 400 columns plus one newline each give 4 × 401 = 1604 characters. This
            // confirms the widths of the hand-built detail and trailer strings before their
            // content is compared.
            Assert.Equal(4 * 401, esperado.Length);
            Assert.Equal(esperado, arquivo.Gerar());
        }
    }
}
