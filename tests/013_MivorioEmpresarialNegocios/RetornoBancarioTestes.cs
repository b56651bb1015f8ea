/*
 * Builds a seven-line Banrisul 240-column return file and expects ObterSegmentosA to return only
 * its two A segments.
 */
using Mivorio.Empresarial.Negocios.Exportacoes.Retorno;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class RetornoBancarioTestes
    {
        /// <summary>
        /// Pads each line to 240 columns by default; PadRight leaves a longer string unchanged.
        /// </summary>
        private static string Linha(string inicio, int tamanho = 240)
        {
            return inicio.PadRight(tamanho);
        }

        [Fact]
        public void Banrisul240_ObterSegmentosA_DevolveSoOsSegmentosADoArquivo()
        {
            // Header de arquivo (0), header de lote (1), dois segmentos A e um B do lote (3), trailers (5 e 9).
            var arquivo = string.Join("\r\n",
                Linha("04100000         2"),
                Linha("04100011C2001"),
                Linha("0410001300001A000"),
                Linha("0410001300002B   "),
                Linha("0410001300003A000"),
                Linha("04100015"),
                Linha("04199999")) + "\r\n";

            var segmentos = new RetornoBanrisul240Servico(arquivo).ObterSegmentosA();

            // Only the count is checked, not the content of the segments.
            Assert.Equal(2, segmentos.Count);
        }
    }
}
