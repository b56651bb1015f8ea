/*
 * Checks three tax-integration helpers: the log writer, which appends lines to a per-day text
 * file, and two formatters that write decimals and dates as SQL text. The culture-sensitive check
 * runs inside SobCultura, which puts the thread's previous culture back afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Mivorio.Empresarial.IntegracaoTributario;
using Xunit;

namespace Mivorio.Empresarial.Tests.IntegracaoTributario
{
    using Utilitarios = Mivorio.Empresarial.IntegracaoTributario.Utilitarios;

    /// <summary>
    /// The tax integration's log file and the way it writes values and dates into the tax
    /// database's SQL.
    /// </summary>
    public class IntegracaoTributarioTestes
    {
        /// <summary>
        /// Runs acao under the named culture and restores the previous culture in finally, so a
        /// failing assertion cannot leave the thread in pt-BR for the tests that follow.
        /// </summary>
        private static void SobCultura(string cultura, Action acao)
        {
            var anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try { acao(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        [Fact]
        public void GravarLog_acrescenta_a_mensagem_ao_arquivo_do_dia()
        {
            // Rebuilds the path the writer is expected to use: a Logs folder under the application
            // base directory, named from the short date with its slashes turned into underscores.
            string arquivo = AppDomain.CurrentDomain.BaseDirectory + @"Logs\" + "logIntegracao" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".txt";
            string mensagem = "[ITC] teste " + Guid.NewGuid();

            Log.GravarLog(mensagem);
            Log.GravarLog(mensagem + " segunda");

            var linhas = File.ReadAllLines(arquivo);
            Assert.EndsWith("] " + mensagem, linhas[linhas.Length - 2]);
            Assert.EndsWith("] " + mensagem + " segunda", linhas[linhas.Length - 1]);
        }

        [Fact]
        public void FormatarValorBanco_escreve_o_decimal_com_ponto_sob_a_cultura_brasileira()
        {
            // pt-BR uses a comma as the decimal separator, so getting a dot shows that the
            // formatter does not follow the thread's culture.
            SobCultura("pt-BR", () => Assert.Equal("1234567.89", Utilitarios.FormatarValorBanco(1234567.89m)));
        }

        [Fact]
        public void FormatarDataFirebird_com_e_sem_hora()
        {
            var data = new DateTime(2024, 3, 5, 14, 30, 0);

            Assert.Equal("2024-03-05 14:30:00", Utilitarios.FormatarDataFirebird(data));
            Assert.Equal("2024-03-05", Utilitarios.FormatarDataFirebird(data, true));
        }
    }
}
