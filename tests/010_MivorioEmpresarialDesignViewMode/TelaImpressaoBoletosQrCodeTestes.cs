using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Mivorio.Empresarial.Design.ViewModels.ArquivosBancarios.Boletos.TelaImpressaoBoletos;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos.Retornos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Design
{
    /// <summary>
    /// The boleto viewer downloads each slip of the gateway's reply from its link (here a small HTTP
    /// server on 127.0.0.1) beside its assembly, with the image of its pages that the screen shows.
    /// </summary>
    public class TelaImpressaoBoletosQrCodeTestes
    {
        /// <summary>An A4 one-page PDF in plain ASCII, so that the test server, which answers with text, serves it whole.</summary>
        private static string Pdf()
        {
            var objetos = new[] { "<</Type/Catalog/Pages 2 0 R>>", "<</Type/Pages/Kids[3 0 R]/Count 1>>", "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]>>" };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var posicoes = new List<int>();
            for (var i = 0; i < objetos.Length; i++)
            {
                posicoes.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objetos[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objetos.Length + 1}\n0000000000 65535 f \n");
            posicoes.ForEach(posicao => pdf.Append($"{posicao:D10} 00000 n \n"));
            return pdf.Append($"trailer\n<</Size {objetos.Length + 1}/Root 1 0 R>>\nstartxref\n{xref}\n%%EOF\n").ToString();
        }

        [Fact]
        public void CadaBoletoEhBaixadoComAImagemDeSuasPaginas()
        {
            // The screen joins its folder as Windows does ("...\" + @"\BoletosMundiPagg\"); under mono the
            // backslashes stay in the file names.
            var pasta = Path.GetDirectoryName(typeof(TelaImpressaoBoletosQrCodeViewModel).Assembly.Location) + Path.DirectorySeparatorChar + @"\BoletosMundiPagg\";
            var links = new List<string>();
            var porta = 0;
            TelaImpressaoBoletosQrCodeViewModel tela = null;
            try
            {
                ServidorHttpTeste.Executar(p => { porta = p; return ""; }, (requisicao, corpo) =>
                {
                    lock (links)
                        links.Add(requisicao.Url.AbsolutePath);
                    return Tuple.Create(200, Pdf());
                }, dominio => tela = new TelaImpressaoBoletosQrCodeViewModel(new List<RetornoBoleto>
                {
                    new RetornoBoleto { IdBoleto = "a", LinkBoleto = $"http://127.0.0.1:{porta}/boletos/a.pdf" },
                    new RetornoBoleto { IdBoleto = "b", LinkBoleto = $"http://127.0.0.1:{porta}/boletos/b.pdf" }
                }));

                Assert.Equal(new[] { "/boletos/a.pdf", "/boletos/b.pdf" }, links);
                Assert.Equal(Pdf(), File.ReadAllText(pasta + "PdfParcela2.pdf"));
                // The page at 120 by 100 dpi: A4 (595 x 842 pt) is 992 x 1169 px.
                using (var imagem = new Bitmap(pasta + "PdfParcela1.png"))
                    Assert.Equal(new Size(992, 1169), imagem.Size);
                Assert.True(File.Exists(pasta + "PdfParcela2.png"));

                // "Next" turns the view to page 2: the change of the page and of its images is raised.
                var alteradas = new List<string>();
                tela.PropertyChanged += (s, e) => alteradas.Add(e.PropertyName);
                tela.AvancarPagina();
                Assert.Equal(new[] { "PaginaAtual", "Pdf", "QrCode" }, alteradas);
                Assert.EndsWith("PdfParcela2.png", tela.Pdf);
            }
            finally
            {
                foreach (var arquivo in new[] { "PdfParcela1.pdf", "PdfParcela1.png", "PdfParcela2.pdf", "PdfParcela2.png" })
                    File.Delete(pasta + arquivo);
            }
        }
    }
}
