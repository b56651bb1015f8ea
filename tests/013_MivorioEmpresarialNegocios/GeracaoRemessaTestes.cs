/*
 * Checks the Uniprime slip check digit and the remittance text built by the Uniprime and Inter
 * services. Each file test first installs a query handler with ConsultasTeste.UsarConsultas, which
 * answers by looking for a table or phrase in the SQL. It then builds the service over the
 * repository instance, calls GerarRemessa, splits the text into lines and compares fixed-width
 * fields cut out with Substring.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Exportacoes.Remessas;
using Mivorio.Empresarial.Negocios.Exportacoes.Remessas.Uniprime;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class GeracaoRemessaTestes
    {
        /// <summary>
        /// Modulo 11 over wallet 09 and the slip number, weights 2 to 7 from the right: remainder 0
        /// gives "0", remainder 1 gives "P", any other gives 11 minus it.
        /// </summary>
        [Theory]
        [InlineData("0900000000007", "0")]
        [InlineData("0900000000002", "P")]
        [InlineData("0900000000003", "8")]
        public void Uniprime_DigitoDoNossoNumero(string numeroBase, string digito)
        {
            // By the rule above, in "0900000000002" the 9 is twelfth from the right and takes
            // weight 7, and the last 2 takes weight 2: 63 + 4 = 67, remainder 1, so "P". Ending in
            // 7 gives 77 (remainder 0, "0"), and ending in 3 gives 69 (remainder 3, 11 - 3 = 8).
            Assert.Equal(digito, GeracaoRemessaUniprimeServico.GerarDv(numeroBase));
        }

        /// <summary>
        /// No pending slip for the agreement: the file holds only the header, numbered 1, with no
        /// agreement number, and the trailer, numbered 2.
        /// </summary>
        [Fact]
        public void Uniprime_SemBoletosPendentes_SoCabecalhoETrailer()
        {
            // Every query other than the company one gets an empty table with only a
            // CodigoLancamento column, and that is what leaves the service with no slips.
            ConsultasTeste.UsarConsultas(sql => sql.Contains("TBL_EMPRESAS")
                ? ConsultasTeste.Linhas(new[] { "Codigo", "Nome" }, new object[] { 1, "MIVORIO LTDA" })
                : ConsultasTeste.Tabela(("CodigoLancamento", typeof(int))));

            // Splitting on both line endings and dropping empty entries keeps the count right
            // whatever separator is used and whether or not the text ends with one.
            var linhas = new GeracaoRemessaUniprimeServico(RepositorioBaseEmpresarial.ObterInstancia, 1, 3).GerarRemessa()
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(2, linhas.Length);
            // Zero-based positions 26 to 45 of the header must be twenty zeros.
            Assert.Equal(new string('0', 20), linhas[0].Substring(26, 20));
            Assert.EndsWith("000001", linhas[0]);
            Assert.EndsWith("000002", linhas[1]);
        }

        /// <summary>
        /// Slips 12 and 13 selected out of 1, 12 and 13. Slip 12: balance 12.50, a 2% fine on 100.00
        /// sent as a value. Slip 13: 1% interest and no fine, payer with an unformatted CNPJ.
        /// </summary>
        [Fact]
        public void Inter_SlipsSelecionados_ValoresMultaJurosEInscricaoDoPagador()
        {
            // The checks run top to bottom, so a query that names more than one marker gets the
            // first match.
            ConsultasTeste.UsarConsultas(sql =>
            {
                if (sql.Contains("SRE_TMP_FINANCEIRO_BOLETOS_REMESSA"))
                    return ConsultasTeste.Linhas(new[] { "CodigoLancamento", "NumeroParcela", "CodigoConvenio", "Agencia", "NumeroDocumento", "DataVencimento",
                            "DataEmissao", "ValorParcela", "ValorSaldo", "PorcentagemMultaBoletoEntidade", "MostrarValorMulta", "PorcentagemJurosBoletoEntidade",
                            "CpfCnpjCliente", "DescricaoEntidade", "Endereco", "Cep" },
                        new object[] { 1, 1, 3, 1, 1L, new DateTime(2026, 3, 10), new DateTime(2026, 3, 1), 100m, 100m, 0m, false, 0m, "123.456.789-01", "CLIENTE A", "RUA A", "89201-000" },
                        new object[] { 12, 1, 3, 1, 12L, new DateTime(2026, 3, 10), new DateTime(2026, 3, 1), 100m, 12.5m, 2m, true, 0m, "123.456.789-01", "CLIENTE B", "RUA B", "89201-000" },
                        new object[] { 13, 1, 3, 1, 13L, new DateTime(2026, 3, 10), new DateTime(2026, 3, 1), 100m, 100m, 0m, false, 1m, "12345678000190", "CLIENTE C", "RUA C", "89201-000" });
                if (sql.Contains("TBL_EMPRESAS"))
                    return ConsultasTeste.Linhas(new[] { "Codigo", "Nome" }, new object[] { 1, "MIVORIO LTDA" });
                if (sql.Contains("SELECT CD_CARTEIRA"))
                    return ConsultasTeste.Linhas(new[] { "CD_CARTEIRA" }, new object[] { 112 });
                if (sql.Contains("AS ContaCorrente"))
                    return ConsultasTeste.Linhas(new[] { "ContaCorrente" }, new object[] { 12345 });
                return ConsultasTeste.Tabela(("Codigo", typeof(int)));
            });

            // The list "12,13" is why slip 1 in the fixture yields no line: the four lines are the
            // header, two details and the trailer.
            var linhas = new GeracaoRemessaInterServico(RepositorioBaseEmpresarial.ObterInstancia, 1, 3, "12,13", 7).GerarRemessa()
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(4, linhas.Length);
            // Amounts are cents in 13 digits: the 2% fine on 100.00 is 2.00, written 200.
            Assert.Equal("0000000000200", linhas[1].Substring(66, 13));
            Assert.Equal("0000000001250", linhas[1].Substring(126, 13));
            // Slip 13's line holds, from zero-based 159, "2", the 1% interest on 100.00 as 100
            // cents, the rate 1.00 as 0100, and 110326, the day after the 2026-03-10 due date in
            // ddMMyy form.
            Assert.Equal("2" + "0000000000100" + "0100" + "110326", linhas[2].Substring(159, 24));
            // Here 01 goes with slip 12's formatted CPF, and 02 goes with slip 13's CNPJ even
            // without punctuation.
            Assert.Equal("01", linhas[1].Substring(220, 2));
            Assert.Equal("02", linhas[2].Substring(220, 2));
        }
    }
}
