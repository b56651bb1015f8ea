// Stand-in for BarcodeLib (BarcodeLib.Barcode.Linear): draws a linear barcode into an image file.
// The drawing is done by ZXing.Net; only the members the code calls.
using System.Drawing.Imaging;
using ZXing;
using ZXing.Common;

namespace BarcodeLib.Barcode
{
    public enum BarcodeType
    {
        CODE128
    }

    public class Linear
    {
        public BarcodeType Type { get; set; }

        public string Data { get; set; }

        /// <summary>Draws the barcode of Data and saves it as a PNG image in the given file.</summary>
        public void drawBarcode(string arquivo)
        {
            var gerador = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Height = 50, Margin = 10, PureBarcode = true }
            };

            using (var imagem = gerador.Write(Data))
                imagem.Save(arquivo, ImageFormat.Png);
        }
    }
}
