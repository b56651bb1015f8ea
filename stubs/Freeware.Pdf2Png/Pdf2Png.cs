// Stands in for the Freeware PDF-to-PNG converter (a PDF renderer, not served): the page (1-based) is
// read with the served PDFsharp and given back as a PNG of its size at the asked dpi, blank white,
// since there is no PDF rasterizer here. The stream is read from its start.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Pdf.IO;

namespace Freeware
{
    public static class Pdf2Png
    {
        public static byte[] Convert(Stream pdfStream, int page, int dpi)
        {
            if (pdfStream.CanSeek)
                pdfStream.Position = 0;

            using (var documento = PdfReader.Open(pdfStream, PdfDocumentOpenMode.Import))
            {
                var folha = documento.Pages[page - 1];
                using (var imagem = new Bitmap((int)Math.Round(folha.Width.Point * dpi / 72), (int)Math.Round(folha.Height.Point * dpi / 72)))
                using (var saida = new MemoryStream())
                {
                    using (var graficos = Graphics.FromImage(imagem))
                        graficos.Clear(Color.White);
                    imagem.Save(saida, ImageFormat.Png);
                    return saida.ToArray();
                }
            }
        }
    }
}
