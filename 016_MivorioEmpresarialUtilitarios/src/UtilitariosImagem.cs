/*
 * Builds and converts images. ZXing writes square QR codes, PdfiumViewer renders each PDF page,
 * and MesclarImagens stacks those pages into one bitmap that is saved and reloaded from disk.
 * Other helpers turn images into bytes or a WMF stream, check a byte header and write Pdf2Png
 * output as a PNG file. QR failures surface as ImagemUtilitarioExcecao, while the other helpers
 * catch nothing.
 */
namespace Mivorio.Empresarial.Utilitarios
{
    using Mivorio.Empresarial.Utilitarios.Excecoes;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using ZXing;
    using ZXing.Common;

    public class UtilitariosImagem
    {
        public static Image GerarQRCode(string dados)
        {
            try
            {
                var codigoBarra = new BarcodeWriter();
                // Margin 0 asks for no quiet zone around the symbol, and the bitmap is 200 by 200
                // pixels.
                var opcoes = new EncodingOptions()
                {
                    Width = 200,
                    Height = 200,
                    Margin = 0
                };

                codigoBarra.Options = opcoes;
                codigoBarra.Format = BarcodeFormat.QR_CODE;

                return new Bitmap(codigoBarra.Write(dados));
            }
            catch (Exception ex)
            {
                // Only the original message is kept, for example when the data is too long for a
                // QR code, and the inner exception is not attached.
                throw new ImagemUtilitarioExcecao("Erro ao gerar o qrcode - " + ex.Message);
            }
        }

        public static byte[] ConverterImagemBytes(Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                // The image is saved in its own RawFormat and the input is then disposed, so
                // callers must not use imageIn after this call.
                imageIn.Save(ms, imageIn.RawFormat);
                imageIn.Dispose();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Renders every page at 120 by 100 dpi, stacks the pages vertically, writes the result to
        /// caminhoSaida and reloads it. A nonzero tamanhoImagem fixes the total height instead of
        /// summing the page heights.
        /// </summary>
        public static Image ConverterPdfImagem(string caminho, string caminhoSaida, int tamanhoImagem = 0)
        {
            if (File.Exists(caminhoSaida))
            {
                File.Delete(caminhoSaida);
            }

            var imagens = new List<Image>();
            int pagina = 0;

            using (var documentoPdf = PdfiumViewer.PdfDocument.Load(caminho))
            {
                // A PDF with no pages leaves imagens empty, and MesclarImagens then throws when it
                // reads imagens[0].
                while (documentoPdf.PageCount != pagina)
                {
                    Image image = documentoPdf.Render(pagina, 120, 100, true);

                    imagens.Add(image);
                    pagina++;
                }
            }

            Bitmap retorno = MesclarImagens(imagens, true, tamanhoImagem);

            retorno.Save(caminhoSaida);

            retorno.Dispose();
            imagens.ForEach(n => n.Dispose());

            // Image.FromFile keeps caminhoSaida locked until the returned image is disposed.
            return Image.FromFile(caminhoSaida);
        }

        /// <summary>
        /// The list must hold at least one image; when vertical, width comes from the first image
        /// only, otherwise it is the sum of all widths and, with tamanhoImagem at zero, the height
        /// is that of the tallest image.
        /// </summary>
        public static Bitmap MesclarImagens(List<Image> imagens, bool vertical, int tamanhoImagem = 0)
        {
            // Example: images of 80x100 and 80x150 give 80x250 when vertical and 160x150 when
            // horizontal. With tamanhoImagem 200 the vertical result is 80x200, cutting off what
            // is drawn below row 200.
            var retorno = new Bitmap(vertical ? imagens[0].Width : imagens.Sum(z => z.Width), tamanhoImagem != 0 ? tamanhoImagem : (vertical ? imagens.Sum(z => z.Height) : imagens.Max(z => z.Height)));
            using (Graphics g = Graphics.FromImage(retorno))
            {
                g.DrawImage(imagens[0], 0, 0, imagens[0].Width, imagens[0].Height);
                if (vertical)
                {
                    var altura = imagens[0].Height;
                    // Filtering by reference skips every entry that is the same instance as the
                    // first, whereas the horizontal branch skips only index 0.
                    foreach (Image item in imagens.Where(x => x != imagens[0]).ToList())
                    {
                        g.DrawImage(item, 0, altura, item.Width, item.Height);
                        altura = altura + item.Height;
                    }
                }
                else
                {
                    var largura = imagens[0].Width;
                    imagens.Skip(1).ToList().ForEach(n => { g.DrawImage(n, largura, 0, n.Width, n.Height); largura += n.Width; });

                }
            }

            return retorno;
        }

        public static Image GerarQRCodeTamanho400(string dados)
        {
            try
            {
                var codigoBarra = new BarcodeWriter();
                var opcoes = new EncodingOptions()
                {
                    Width = 400,
                    Height = 400,
                    Margin = 0
                };

                codigoBarra.Options = opcoes;
                codigoBarra.Format = BarcodeFormat.QR_CODE;

                return new Bitmap(codigoBarra.Write(dados));
            }
            catch (Exception ex)
            {
                throw new ImagemUtilitarioExcecao("Erro ao gerar o qrcode - " + ex.Message);
            }
        }

        /// <summary>
        /// Converte a imagem informada para Stream do tipo WMF
        /// </summary>
        /// <param name="image">Imagem a ser convertida</param>
        /// <returns>Dados da imagem em stream</returns>
        public static MemoryStream ConverterImagemWmf(Bitmap image)
        {
            Graphics graphic = null;
            Metafile metaFile = null;
            var stream = new MemoryStream();

            try
            {
                // The image's device context serves only as the reference device for the new
                // metafile, and it is released before the Graphics is disposed.
                using (graphic = Graphics.FromImage(image))
                {
                    var hdc = graphic.GetHdc();

                    metaFile = new Metafile(stream, hdc);

                    graphic.ReleaseHdc(hdc);
                }

                // Drawing through a Graphics on the metafile records the bitmap into stream at
                // origin 0,0.
                using (graphic = Graphics.FromImage(metaFile))
                {
                    graphic.DrawImage(image, 0, 0);
                }

                // The stream is not disposed and belongs to the caller, while the finally block
                // disposes metaFile before the caller reads it.
                return stream;
            }
            finally
            {
                if (graphic != null)
                {
                    graphic.Dispose();
                }

                if (metaFile != null)
                {
                    metaFile.Dispose();
                }
            }
        }

        /// <summary>
        /// Identifica se a imagem é WMF
        /// </summary>
        /// <param name="imageBytes">Dados da imagem</param>
        /// <returns>True|False</returns>
        public static bool IsWMFImage(byte[] imageBytes)
        {
            var wmfHeader = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x6C };

            // Compares the first five bytes with the fixed signature. An array shorter than five
            // throws IndexOutOfRangeException.
            for (int i = 0; i < wmfHeader.Length; i++)
            {
                if (imageBytes[i] != wmfHeader[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Instance method that uses ImageConverter to turn the 200-pixel QR image into a byte
        /// array.
        /// </summary>
        public byte[] GerarQRCodeBytes(string dados)
        {
            var conversor = new ImageConverter();

            var imagem = GerarQRCode(dados);

            return (byte[])conversor.ConvertTo(imagem, typeof(byte[]));
        }

        public static string GerarPdfImagem(string path)
        {
            // Every ".pdf" in the path is replaced, not just the extension, so "C:\docs.pdf\a.pdf"
            // becomes "C:\docs.png\a.png", and a null path becomes empty.
            var outPath = (path ?? "").Replace(".pdf", ".png");
            using (Stream pdfStream = File.OpenRead(path ?? ""))
            {
                byte[] buffer = new byte[pdfStream.Length];
                pdfStream.Read(buffer, 0, buffer.Length);
                // The full read left the stream at its end, so it is rewound before Pdf2Png reads
                // it.
                pdfStream.Position = 0;

                byte[] imageByteArray = Freeware.Pdf2Png.Convert(pdfStream, 1, 300);
                using (var fileStream = File.Create(outPath))
                {
                    fileStream.Write(imageByteArray, 0, imageByteArray.Length);
                }
            }
            return outPath;
        }
    }
}
