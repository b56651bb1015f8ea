// Stands in for System.Drawing.Image.Save(path, ImageFormat), which the code calls on the image of
// an iTextSharp barcode: iTextSharp.LGPLv2.Core draws it as a SkiaSharp SKBitmap, encoded here.
using System.Drawing.Imaging;
using System.IO;
using SkiaSharp;

namespace iTextSharp.text.pdf
{
    public static class SKBitmapExtensions
    {
        public static void Save(this SKBitmap imagem, string caminho, ImageFormat formato)
        {
            var formatoSkia = formato.Guid == ImageFormat.Jpeg.Guid ? SKEncodedImageFormat.Jpeg
                : formato.Guid == ImageFormat.Bmp.Guid ? SKEncodedImageFormat.Bmp
                : formato.Guid == ImageFormat.Gif.Guid ? SKEncodedImageFormat.Gif
                : SKEncodedImageFormat.Png;

            using (var dados = imagem.Encode(formatoSkia, 100))
            using (var arquivo = File.Create(caminho))
                dados.SaveTo(arquivo);
        }
    }
}
