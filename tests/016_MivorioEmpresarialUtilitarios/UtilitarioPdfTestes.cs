/*
 * Tests the PDF helper: a list of objects is written as a PDF named after the given title in the
 * given folder, bad input makes it return false without writing, and the PDF check reads only the
 * leading signature bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mivorio.Empresarial.Utilitarios;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioPdfTestes
    {
        public class ItemHistorico
        {
            public string Usuario { get; set; }
            public string Acao { get; set; }
            public bool Ativo { get; set; }
        }

        [Fact]
        public void ListaViraPdfNaPastaPedidaSemAbrirOArquivo()
        {
            using (var pasta = new PastaTemporaria())
            {
                var itens = new List<ItemHistorico>();
                for (var i = 0; i < 3; i++)
                    itens.Add(new ItemHistorico { Usuario = "usuario" + i, Acao = i % 2 == 0 ? "Consulta" : null });

                Assert.True(UtilitarioPdf.GerarPdf(itens, "historico", pasta.Caminho, false, new[] { "Ativo" }));

                // The file is expected at the given folder under the given name plus the .pdf
                // extension.
                var bytes = File.ReadAllBytes(pasta.Arquivo("historico.pdf"));
                Assert.True(UtilitarioPdf.EhPdf(bytes));
                // Import mode is enough to read the page count; three short rows fit on a single
                // page.
                using (var documento = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import))
                    Assert.Equal(1, documento.PageCount);
            }
        }

        [Fact]
        public void GerarPdfDevolveFalsoSemItensOuComPastaInexistente()
        {
            using (var pasta = new PastaTemporaria())
            {
                var itens = new List<ItemHistorico> { new ItemHistorico { Usuario = "admin" } };

                Assert.False(UtilitarioPdf.GerarPdf(new List<ItemHistorico>(), "vazio", pasta.Caminho, false));
                // A folder that does not exist makes the call return false rather than creating
                // the folder or throwing.
                Assert.False(UtilitarioPdf.GerarPdf(itens, "semPasta", Path.Combine(pasta.Caminho, "naoExiste"), false));
                // An empty list leaves no file behind.
                Assert.False(File.Exists(pasta.Arquivo("vazio.pdf")));
            }
        }

        [Fact]
        public void EhPdfOlhaSoAAssinaturaDoInicio()
        {
            Assert.True(UtilitarioPdf.EhPdf(Encoding.ASCII.GetBytes("%PDF-1.7")));
            Assert.False(UtilitarioPdf.EhPdf(Encoding.ASCII.GetBytes("<?xml version")));
            // The four bytes without the dash are rejected, so the check needs more of the header
            // than just %PDF.
            Assert.False(UtilitarioPdf.EhPdf(Encoding.ASCII.GetBytes("%PDF")));
        }
    }
}
