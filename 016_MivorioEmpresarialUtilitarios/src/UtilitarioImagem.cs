/*
 * Image helpers built on GDI+, PdfiumViewer and ZXing. PDFs are rendered page by page into
 * bitmaps, which MesclarImagens stacks into one image that is saved and reopened from disk. Other
 * helpers encode images to bytes or a metafile, check a byte signature, and draw QR and Code 128
 * barcodes. All methods are static and share no state; the caller owns every image or stream that
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Freeware;
using PdfiumViewer;
using Mivorio.Empresarial.Utilitarios.Enums.QRCode;
using Mivorio.Empresarial.Utilitarios.Excecoes;
using ZXing;
using ZXing.Common;

namespace Mivorio.Empresarial.Utilitarios;

public class UtilitarioImagem
{
    /// <summary>
    /// Disposes imageIn after saving, so the caller must not use it afterwards; without a format
    /// the image's RawFormat is used.
    /// </summary>
    public static byte[] ConverterImagemBytes(Image imageIn, ImageFormat? format = null)
    {
        using MemoryStream ms = new();
        imageIn.Save(ms, format ?? imageIn.RawFormat);
        imageIn.Dispose();
        return ms.ToArray();
    }

    /// <summary>
    /// The returned stream is not disposed here and belongs to the caller.
    /// </summary>
    public static MemoryStream ConverterImagemWmf(Bitmap image)
    {
        using var gfx = Graphics.FromImage(image);
        MemoryStream memStream = new();
        // The bitmap's device context only serves as the metafile's reference device, and it must
        // be released before drawing on gfx again.
        IntPtr hdc = gfx.GetHdc();

        using var metafile = new Metafile(memStream, hdc);

        gfx.ReleaseHdc(hdc);

        using (Graphics g = Graphics.FromImage(metafile))
        {
            g.DrawImage(image, 0, 0);
        }

        return memStream;
    }

    public static Image ConverterPdfImagem(string caminho, string caminhoSaida, int tamanhoImagem = 0)
    {
        // Any existing output file is deleted first, so the new image replaces it.
        if (File.Exists(caminhoSaida))
        {
            File.Delete(caminhoSaida);
        }

        List<Image> bitmaps = new();
        using (var document = PdfDocument.Load(caminho))
        {
            var qtdPagina = 0;
            // Renders each page in order at 120 by 100 dpi; a PDF with no pages leaves the list
            // empty, and MesclarImagens needs at least one image.
            while (document.PageCount != qtdPagina)
            {
                var image = document.Render(qtdPagina, 120, 100, true);
                bitmaps.Add(image);
                qtdPagina++;
            }
        }

        var imagemPdf = MesclarImagens(bitmaps, true, tamanhoImagem);
        imagemPdf.Save(caminhoSaida);
        imagemPdf.Dispose();
        bitmaps.ForEach(n => n.Dispose());

        // Image.FromFile keeps the file open until the returned image is disposed.
        return Image.FromFile(caminhoSaida);
    }

    /// <summary>
    /// Vertically it takes its width from the first image; with tamanhoImagem at zero the height is the sum of
    /// all heights, for example pages of 1100 and 900 give 2000. Horizontally the width is the sum of all widths
    /// and, with tamanhoImagem at zero, the height is the tallest image's height.
    /// </summary>
    public static Bitmap MesclarImagens(List<Image> imagens, bool vertical, int tamanhoImagem = 0)
    {
        // A nonzero tamanhoImagem replaces the computed height and clips anything below or beyond
        // it. For example, pages totalling 2000 with tamanhoImagem 1500 lose their bottom 500
        // pixels.
        var novaImagem = new Bitmap(vertical ? imagens[0].Width : imagens.Sum(z => z.Width), tamanhoImagem != 0 ? tamanhoImagem : (vertical ? imagens.Sum(z => z.Height) : imagens.Max(z => z.Height)));
        using (Graphics g = Graphics.FromImage(novaImagem))
        {
            g.DrawImage(imagens[0], 0, 0, imagens[0].Width, imagens[0].Height);


            if (vertical)
            {
                var alturaLocal = imagens[0].Height;
                // The filter compares references, so it skips every entry that is the same object
                // as the first, not just position zero; images wider than the first are clipped.
                foreach (var item in imagens.Where(x => x != imagens[0]).ToList())
                {
                    g.DrawImage(item, 0, alturaLocal, item.Width, item.Height);
                    alturaLocal += item.Height;
                }
            }
            else
            {
                var larguraLocal = imagens[0].Width;
                // Each image after the first is drawn at the running x offset, with all tops
                // aligned at y 0.
                imagens.Skip(1).ToList().ForEach(n =>
                {
                    g.DrawImage(n, larguraLocal, 0, n.Width, n.Height);
                    larguraLocal += n.Width;
                });
            }
        }

        return novaImagem;
    }

    /// <summary>
    /// Checks only the first five bytes against the fixed table, so the array must hold at least
    /// five bytes.
    /// </summary>
    public static bool IsWMFImage(byte[] imageBytes)
    {
        byte[] wmfDefine = { 0x01, 0x00, 0x00, 0x00, 0x6C };

        for (var i = 0; i < wmfDefine.Length; i++)
        {
            if (imageBytes[i] != wmfDefine[i])
            {
                return false;
            }
        }

        return true;
    }

    public static string GerarPdfImagem(string path)
    {
        // Only a lowercase ".pdf" is swapped; for example "notas/a.pdf" gives "notas/a.png", and a
        // path without it keeps its name, so the output is written to the input path.
        string caminhoArquivoPng = (path ?? "").Replace(".pdf", ".png");

        using var stream = File.OpenRead(path ?? "");
        byte[] buffer = new byte[stream.Length];
        stream.Read(buffer, 0, buffer.Length);
        // The position is rewound so that the converter reads the stream from the start.
        stream.Position = 0;

        var result = Pdf2Png.Convert(stream, 1, 300);

        using (var fs = File.Create(caminhoArquivoPng))
        {
            fs.Write(result, 0, result.Length);
        }

        return caminhoArquivoPng;
    }

    public static Image GerarQRCode(string dados, int tamanho = 400, ENivelCorrecaoQrCode nivelCorrecao = ENivelCorrecaoQrCode.Baixo, string charset = "")
    {
        if (string.IsNullOrWhiteSpace(dados))
        {
            throw new UtilitarioImagemExcecao("Dados do QR Code inválidos.");
        }

        var writer = new BarcodeWriter();
        // The output is square with no quiet zone, and PureBarcode draws no text below the code.
        var options = new EncodingOptions
        {
            Width = tamanho,
            Height = tamanho,
            Margin = 0,
            PureBarcode = true,
        };

        // A character set hint is added only when one is given; otherwise ZXing uses its own
        // default encoding.
        if (!string.IsNullOrWhiteSpace(charset))
        {
            options.Hints.Add(EncodeHintType.CHARACTER_SET, charset);
        }

        options.Hints.Add(EncodeHintType.ERROR_CORRECTION, MapearNivelCorrecao(nivelCorrecao));

        writer.Options = options;
        writer.Format = BarcodeFormat.QR_CODE;

        // The writer's bitmap is copied into a new Bitmap that the caller owns.
        return new Bitmap(writer.Write(dados));
    }

    public static byte[] GerarQRCodeBytes(string dados, int tamanho = 400, ENivelCorrecaoQrCode nivelCorrecao = ENivelCorrecaoQrCode.Baixo, string charset = "")
    {
        var imagemConvertida = new ImageConverter();
        // The QR image is converted straight to bytes through ImageConverter.
        return (byte[])imagemConvertida.ConvertTo(GerarQRCode(dados, tamanho, nivelCorrecao, charset), typeof(byte[]));
    }

    public static byte[]? GerarCodigoBarrasFormato128(string chave)
    {
        // Only keys of exactly 44 characters are encoded; for example, a 43-character key returns
        // null instead of throwing.
        if (string.IsNullOrWhiteSpace(chave) || chave.Length != 44)
        {
            return null;
        }

        var writer = new BarcodeWriter();
        var options = new EncodingOptions
        {
            Width = 600,
            Height = 100,
            Margin = 0,
            PureBarcode = true
        };

        writer.Options = options;
        writer.Format = BarcodeFormat.CODE_128;

        // Draws a 600 by 100 Code 128 bitmap and returns its PNG bytes, disposing the bitmap and
        // the stream.
        using var bitmap = writer.Write(chave);
        using var stream = new MemoryStream();

        bitmap.Save(stream, ImageFormat.Png);

        return stream.ToArray();
    }

    private static ZXing.QrCode.Internal.ErrorCorrectionLevel MapearNivelCorrecao(ENivelCorrecaoQrCode nivel)
    {
        // Any value not listed falls back to level L, the same as Baixo.
        return nivel switch
        {
            ENivelCorrecaoQrCode.Baixo => ZXing.QrCode.Internal.ErrorCorrectionLevel.L,
            ENivelCorrecaoQrCode.Medio => ZXing.QrCode.Internal.ErrorCorrectionLevel.M,
            ENivelCorrecaoQrCode.Quartil => ZXing.QrCode.Internal.ErrorCorrectionLevel.Q,
            ENivelCorrecaoQrCode.Alto => ZXing.QrCode.Internal.ErrorCorrectionLevel.H,
            _ => ZXing.QrCode.Internal.ErrorCorrectionLevel.L,
        };
    }
}
