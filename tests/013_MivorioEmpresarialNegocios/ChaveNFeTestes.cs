/*
 * Tests how a 44-digit NF-e access key is split into its fields, and checks that keys with a
 * letter or the wrong length are rejected with a ChaveNFeExececao.
 */
using System;
using System.Globalization;
using System.Threading;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Negocios.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class ChaveNFeTestes
    {
        [Fact]
        public void ChaveDaNotaReferenciadaDaUfMesCnpjModeloSerieENumero()
        {
            var culturaAnterior = Thread.CurrentThread.CurrentCulture;
            // The key is parsed under pt-BR, and the caller's culture is put back in finally so
            // that later tests are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                // The key is read in order as state 2 digits, year and month 4, CNPJ 14, model 2,
                // series 3 and number 9, with further digits after them.
                var referenciada = new ChaveNFe("42260312345678000195550010000012341123456780").ExtrairInformacoesChaveNFe();

                Assert.Equal("42", referenciada.Uf);
                // The key carries only year and month, so the issue date comes back as the first
                // day of that month.
                Assert.Equal(new DateTime(2026, 3, 1), referenciada.Emissao);
                Assert.Equal("12345678000195", referenciada.Cnpj);
                Assert.Equal("55", referenciada.Modalidade);
                Assert.Equal("001", referenciada.Serie);
                Assert.Equal("000001234", referenciada.Documento);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culturaAnterior;
            }
        }

        [Fact]
        public void ChaveComLetraOuForaDe44DigitosERecusada()
        {
            // This key has the full 44 characters with a letter at the end, so it hits the
            // character check rather than the length check.
            Assert.Equal("A Chave deve ter somente caracteres.", Assert.Throws<ChaveNFeExececao>(() => new ChaveNFe("4226031234567800019555001000001234112345678X")).Message);
            Assert.Equal("A Chave da nota deve ter 44 caracteres.", Assert.Throws<ChaveNFeExececao>(() => new ChaveNFe("4226031234")).Message);
        }
    }
}
