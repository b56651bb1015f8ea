// Stands in for PdfiumViewer's PdfDocument (a PDF renderer, not served): the document is opened with
// the served PDFsharp for its page count and page sizes; a page renders as a blank white image of the
// size the page has at the asked resolution, since there is no PDF rasterizer here.
using System;
using System.Drawing;
using PdfSharp.Pdf.IO;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly PdfSharp.Pdf.PdfDocument _documento;

        private PdfDocument(PdfSharp.Pdf.PdfDocument documento) => _documento = documento;

        public int PageCount => _documento.PageCount;

        public static PdfDocument Load(string path) => new PdfDocument(PdfReader.Open(path, PdfDocumentOpenMode.Import));

        public Image Render(int page, float dpiX, float dpiY, bool forPrinting)
        {
            var folha = _documento.Pages[page];
            var imagem = new Bitmap((int)Math.Round(folha.Width.Point * dpiX / 72), (int)Math.Round(folha.Height.Point * dpiY / 72));
            using (var graficos = Graphics.FromImage(imagem))
                graficos.Clear(Color.White);
            return imagem;
        }

        public void Dispose() => _documento.Dispose();
    }
}
