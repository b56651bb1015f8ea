/*
 * Tests the text, number and conversion helpers: proportional splitting of a total, formulas whose
 * column tokens are replaced by property values, replacing one labelled amount inside a text,
 * accent and symbol stripping, document number formatting and trimming, and turning database
 * values into integers.
 */
using System;
using System.Linq;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Extensions;
using Xunit;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioTextoTestes
    {
        /// <summary>
        /// Only the properties marked with a LinqToDB Column name can be reached by a formula;
        /// SemColuna has none.
        /// </summary>
        public class BaseCalculo
        {
            [Column(Name = "VL_BASE")]
            public decimal ValorBase { get; set; }

            [Column(Name = "VL_BASE_ST")]
            public decimal ValorBaseSt { get; set; }

            public decimal SemColuna { get; set; }
        }

        [Fact]
        public void RateioProporcionalFechaOTotalPondoASobraNaUltimaOuNaPrimeiraParcela()
        {
            // 100 over three equal weights gives 33.33 each, which sums to 99.99, so the leftover
            // cent goes to the last share.
            Assert.Equal(new[] { 33.33m, 33.33m, 33.34m }, UtilitarioTexto.DistribuirProporcionalmente(100m, new[] { 1m, 1m, 1m }, true).ToArray());
            // With the final flag set, the same leftover cent lands on the first share instead.
            Assert.Equal(new[] { 33.34m, 33.33m, 33.33m }, UtilitarioTexto.DistribuirProporcionalmente(100m, new[] { 1m, 1m, 1m }, true, 2, true).ToArray());
            // Each share is the total times its weight over the weight sum: 100 × 10 / 40 = 25 and
            // 100 × 30 / 40 = 75.
            Assert.Equal(new[] { 25m, 75m }, UtilitarioTexto.DistribuirProporcionalmente(100m, new[] { 10m, 30m }).ToArray());
            // All-zero weights yield zero shares instead of a division error.
            Assert.Equal(new[] { 0m, 0m }, UtilitarioTexto.DistribuirProporcionalmente(100m, new[] { 0m, 0m }).ToArray());
        }

        [Fact]
        public void RegraDeCalculoTrocaAsColunasPeloValorSemConfundirNomesParecidos()
        {
            var dados = new BaseCalculo { ValorBase = 100m, ValorBaseSt = 40.5m, SemColuna = 7m };

            // 100 + 40.5 × 2 = 181 shows that multiplication binds first and that @VL_BASE is not
            // replaced inside @VL_BASE_ST.
            Assert.Equal(181m, UtilitarioTexto.CalcularPorRegra(dados, "@VL_BASE + @VL_BASE_ST * 2"));
            // A token naming a property that has no column attribute fails instead of being left
            // in the formula.
            Assert.Throws<InvalidOperationException>(() => UtilitarioTexto.CalcularPorRegra(dados, "@VL_BASE + @SemColuna"));
            Assert.Throws<ArgumentNullException>(() => UtilitarioTexto.CalcularPorRegra((BaseCalculo)null, "@VL_BASE"));
        }

        [Fact]
        public void AtualizarValorTrocaSoONumeroDoCampoComDuasCasas()
        {
            // Only the amount after the Total label changes; Frete keeps its 10.00 even though it
            // had the same value.
            Assert.Equal("Total R$ 25.00; Frete R$ 10.00", UtilitarioTexto.AtualizarValorEmTextoDeCampoEspecifico(25, "Total R$ 10.00; Frete R$ 10.00", "Total"));
            Assert.Equal("Frete R$ 10.00; Total R$ 25.00", UtilitariosTexto.AtualizarValorEmTextoDeCampoEspecifico(25, "Frete R$ 10.00; Total R$ 10.00", "Total"));
        }

        [Fact]
        public void TextoPerdeAcentosSimbolosEEspacosRepetidosMasGuardaOsIgnorados()
        {
            // Accents, the hyphen, outer spaces and repeated spaces all go, leaving single spaces
            // between words.
            Assert.Equal("Sao Jose do Cedro SC", UtilitarioTexto.RemoverAcentos("  São José   do Cedro - SC "));
            // Listing lowercase ç also keeps the uppercase Ç, while É still loses its accent.
            Assert.Equal("CAFE ÇA", UtilitarioTexto.RemoverAcentos("CAFÉ ÇA", new[] { 'ç' }));
            // Null input gives an empty string rather than null.
            Assert.Equal("", UtilitarioTexto.RemoverAcentos(null));
        }

        [Fact]
        public void DocumentoPerdeAFormatacaoEORecorteRespeitaOTamanho()
        {
            Assert.Equal("12345678000190", UtilitarioTexto.RemoverFormatacaoCnpjCpf("12.345.678/0001-90"));
            Assert.Equal("123.456.789-09", UtilitarioTexto.FormatarCpf("12345678909"));
            Assert.Equal("Mivor", UtilitarioTexto.RetornarTamanhoEspecifico("Mivorio", 0, 5));
            // A string shorter than the requested length comes back whole, with no exception.
            Assert.Equal("Mi", UtilitarioTexto.RetornarTamanhoEspecifico("Mi", 0, 5));
        }

        [Fact]
        public void ValorDoBancoViraInteiroOuZero()
        {
            Assert.Equal(0, ((object)null).ToInt());
            Assert.Equal(0, DBNull.Value.ToInt());
            Assert.Equal(41, ((object)41).ToInt());
            Assert.Equal(12, "12".ToInt());
            // A decimal string is not rounded or truncated; it gives zero.
            Assert.Equal(0, "12.5".ToInt());
            // Only the date part of a date-time string is kept, in year-month-day order.
            Assert.Equal("2024-03-05", UtilitarioData.FormatarStringParaDataUniversal("2024-03-05 17:45:00"));
        }
    }
}
