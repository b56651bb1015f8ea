// Stands in for old MigraDoc's PDF renderer (not served): lays each table out as a grid of cells
// with their text on A4 pages of the served PDFsharp, a new page when the rows reach the bottom.
using System;
using System.Linq;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace MigraDoc.Rendering
{
    public class PdfDocumentRenderer
    {
        private const double Margem = 72, AlturaLinha = 16;

        static PdfDocumentRenderer()
        {
            // Without Windows fonts PDFsharp needs a resolver; its own fail-safe one is the fallback.
            if (GlobalFontSettings.FontResolver == null && GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
        }

        /// <summary>
        /// The unicode flag is ignored here, while in MigraDoc it chooses the text encoding of the
        /// PDF.
        /// </summary>
        public PdfDocumentRenderer(bool unicode) { }

        public Document Document { get; set; }

        public PdfDocument PdfDocument { get; private set; }

        public void RenderDocument()
        {
            PdfDocument = new PdfDocument();
            foreach (var secao in Document.Sections)
            {
                var pagina = new Pagina(PdfDocument);
                foreach (var elemento in secao.Elements)
                {
                    // A paragraph outside a table only moves the next row down by one row height,
                    // while MigraDoc draws its text.
                    if (elemento is Table tabela)
                        DesenharTabela(ref pagina, tabela);
                    else
                        pagina.Y += AlturaLinha;
                }

                pagina.Graficos.Dispose();
            }
        }

        private void DesenharTabela(ref Pagina pagina, Table tabela)
        {
            var caneta = new XPen(XColors.Black, tabela.Borders.Width.Point);
            foreach (var linha in tabela.Rows)
            {
                if (pagina.Y + AlturaLinha > pagina.Folha.Height.Point - Margem)
                {
                    pagina.Graficos.Dispose();
                    pagina = new Pagina(PdfDocument);
                }

                var x = Margem;
                for (var i = 0; i < tabela.Columns.Count; i++)
                {
                    var largura = tabela.Columns[i].Width.Point;
                    var celula = linha.Cells[i];
                    var caixa = new XRect(x, pagina.Y, largura, AlturaLinha);
                    if (caneta.Width > 0)
                        pagina.Graficos.DrawRectangle(caneta, caixa);

                    // Every cell uses a fixed Arial 9 on one unwrapped line. Column formats and
                    // document styles are ignored here, while MigraDoc applies them.
                    var fonte = new XFont("Arial", 9, celula.Format.Font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                    var texto = string.Join(" ", celula.Paragraphs.Select(p => p.Text));
                    caixa.Inflate(-2, 0);
                    pagina.Graficos.DrawString(texto, fonte, XBrushes.Black, caixa, XStringFormats.CenterLeft);
                    x += largura;
                }

                pagina.Y += AlturaLinha;
            }
        }

        private struct Pagina
        {
            public readonly PdfPage Folha;
            public readonly XGraphics Graficos;
            public double Y;

            public Pagina(PdfDocument documento)
            {
                Folha = documento.AddPage();
                Graficos = XGraphics.FromPdfPage(Folha);
                Y = Margem;
            }
        }
    }
}
