/*
 * Produces QR codes, Code 128 barcodes, merged images and PDF renderings with UtilitarioImagem,
 * then checks each result. Barcodes are decoded back with ZXing, and sizes and pixel colours are
 * compared. Generated bytes are loaded into a Bitmap through a MemoryStream before checking.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.QRCode;
using Mivorio.Empresarial.Utilitarios.Excecoes;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;
using ZXing;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioImagemTestes
    {
        /// <summary>
        /// The reader is limited to the one expected format, and PureBarcode declares that the
        /// image holds only the code. Decode returns null when nothing is found, hence the ?.Text
        /// in the asserts.
        /// </summary>
        private static Result Ler(Bitmap imagem, BarcodeFormat formato)
        {
            var leitor = new BarcodeReader();
            leitor.Options.PossibleFormats = new[] { formato };
            leitor.Options.PureBarcode = true;
            return leitor.Decode(imagem);
        }

        [Fact]
        public void QrCodeEmBytesComCharsetUtf8EhLidoDeVoltaComOsAcentos()
        {
            // The text mixes accented letters and the euro sign, so an exact read-back shows the
            // UTF-8 charset was applied.
            const string url = "https://dfe-portal.test/NFCom/qrcode?chNFCom=42260112345678000190620010000001231000001234&tpAmb=2&obs=ação €5";

            // The arguments are size 400, correction level M and charset "UTF-8".
            var bytes = UtilitarioImagem.GerarQRCodeBytes(url, 400, ENivelCorrecaoQrCode.M, "UTF-8");

            using (var imagem = new Bitmap(new MemoryStream(bytes)))
            {
                Assert.Equal(400, imagem.Width);
                Assert.Equal(400, imagem.Height);
                Assert.Equal(url, Ler(imagem, BarcodeFormat.QR_CODE)?.Text);
            }
        }

        [Fact]
        public void QrCodeSemDadosLancaExcecaoDoUtilitario()
        {
            // Whitespace-only input counts as no data and raises the utility's own exception.
            Assert.Throws<UtilitarioImagemExcecao>(() => UtilitarioImagem.GerarQRCode("  "));
        }

        [Fact]
        public void CodigoDeBarras128SoParaChaveDe44DigitosELidoDeVolta()
        {
            // The key is 44 digits long, the only length the barcode helper accepts.
            const string chave = "42260112345678000190550010000001231000001234";

            var bytes = UtilitarioImagem.GerarCodigoBarrasFormato128(chave);

            using (var imagem = new Bitmap(new MemoryStream(bytes)))
            {
                // The barcode image is 600 pixels wide.
                Assert.Equal(600, imagem.Width);
                Assert.Equal(chave, Ler(imagem, BarcodeFormat.CODE_128)?.Text);
            }

            // Dropping one digit leaves 43, and the helper returns null instead of throwing.
            Assert.Null(UtilitarioImagem.GerarCodigoBarrasFormato128(chave.Substring(1)));
        }

        [Fact]
        public void ImagensMescladasNaHorizontalFicamLadoALado()
        {
            using (var vermelha = new Bitmap(10, 20))
            using (var azul = new Bitmap(30, 10))
            {
                using (var g = Graphics.FromImage(vermelha)) g.Clear(Color.Red);
                using (var g = Graphics.FromImage(azul)) g.Clear(Color.Blue);

                // Both copies of the helper place the second image after the first, on a canvas as tall as the tallest.
                foreach (var mesclada in new[] { UtilitarioImagem.MesclarImagens(new List<Image> { vermelha, azul }, false), UtilitariosImagem.MesclarImagens(new List<Image> { vermelha, azul }, false) })
                    using (mesclada)
                    {
                        // The width is 10 + 30 = 40, and the height is the taller image's 20.
                        Assert.Equal(40, mesclada.Width);
                        Assert.Equal(20, mesclada.Height);
                        // Point (5,15) lies in the red image on the left. Point (25,5) lies in the
                        // blue one, which starts at x = 10.
                        Assert.Equal(Color.Red.ToArgb(), mesclada.GetPixel(5, 15).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), mesclada.GetPixel(25, 5).ToArgb());
                    }
            }
        }

        [Fact]
        public void PdfViraUmaImagemComAsPaginasEmpilhadas()
        {
            using (var pasta = new PastaTemporaria())
            {
                var caminhoPdf = Path.Combine(pasta.Caminho, "relatorio.pdf");
                using (var documento = new PdfDocument())
                {
                    documento.AddPage().Size = PageSize.A4;
                    var segunda = documento.AddPage();
                    // The second page is 595 by 288 points, so its rendered height differs from
                    // the A4 page.
                    segunda.Width = XUnit.FromPoint(595);
                    segunda.Height = XUnit.FromPoint(288);
                    documento.Save(caminhoPdf);
                }

                // Pages at 120 by 100 dpi: A4 (595 x 842 pt) is 992 x 1169 px and the second 992 x 400 px.
                var bytes = UtilitarioImagem.ConverterImagemBytes(UtilitarioImagem.ConverterPdfImagem(caminhoPdf, Path.Combine(pasta.Caminho, "relatorio.png")));
                using (var imagem = new Bitmap(new MemoryStream(bytes)))
                {
                    // The width is that of the widest page, and the height is the sum of both page
                    // heights.
                    Assert.Equal(992, imagem.Width);
                    Assert.Equal(1169 + 400, imagem.Height);
                }

                // A fixed height cuts the stack.
                using (var imagem = UtilitarioImagem.ConverterPdfImagem(caminhoPdf, Path.Combine(pasta.Caminho, "cortada.png"), 500))
                    Assert.Equal(500, imagem.Height);
            }
        }
    }
}
