/*
 * Checks that CriarRegistrosC870 writes one pipe-delimited line per item of the given printer,
 * with quantities to three decimals, and that TotalRegistrosC870 keeps counting across calls.
 * Printer 7 has two items and printer 8 has one, so the total is 3. The culture is switched in the
 * constructor and put back in Dispose, which xUnit calls after each test.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Exportacoes.Sped;
using Mivorio.Empresarial.Tests.SpedFiscal;
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The program runs in pt-BR (the Bootstrapper sets it), which gives SPED's decimal comma.
    /// </summary>
    public class SpedBlocoCTestes : IDisposable
    {
        /// <summary>
        /// A field initializer, so it runs before the constructor and captures the culture the
        /// thread had before pt-BR was set.
        /// </summary>
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public SpedBlocoCTestes()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
        }

        [Fact]
        public void CriarRegistrosC870_UmaLinhaPorItemDaImpressora_ETotalSomaAsImpressoras()
        {
            ConsultasTeste.UsarConsultas(sql =>
            {
                var itens = ConsultasTeste.Tabela(("CodigoItem", typeof(int)), ("QuantidadeItem", typeof(decimal)), ("UnidadeItem", typeof(string)),
                    ("CodigoSituaçãoTributariaICMS", typeof(string)), ("CodigoFiscalOperacaoPrestacao", typeof(string)));
                // Matches on the text "= 7", so only the query for printer 7 gets the two items
                // and any other query gets one.
                if (sql.Contains("= 7"))
                {
                    itens.Rows.Add(123, 2.5m, "UN", "060", "5405");
                    itens.Rows.Add(456, 1m, "KG", "000", "5102");
                }
                else
                    itens.Rows.Add(789, 3m, "CX", "040", "5102");
                return itens;
            });
            var bloco = new BlocoC(RepositorioBaseEmpresarial.ObterInstancia, 1, 1);

            var primeira = bloco.CriarRegistrosC870(7, "2026.03.01");
            // The returned text is discarded; this call only adds its one line to the running
            // total.
            bloco.CriarRegistrosC870(8, "2026.03.01");

            // 2.5 and 1 are rendered under pt-BR as 2,500 and 1,000.
            Assert.Equal(new[] { "|C870|123|2,500|UN|060|5405|", "|C870|456|1,000|KG|000|5102|" },
                primeira.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(3, bloco.TotalRegistrosC870);
        }
    }
}
