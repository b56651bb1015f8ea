/*
 * Draws the invoice key as a CODE128 barcode image at the file path given in origem. It then reads
 * that file back and stores its bytes in the TMP_NFE_DANFE row whose key matches.
 */
using System;
using System.Drawing;
using System.IO;
using BarcodeLib.Barcode;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Negocios.Nfe
{
    public class GerarCodigoDeBarrasNfe
    {
        public void Gerar(string chaveNfe, string origem)
        {
            // A null or empty key returns before anything is drawn or written.
            if (string.IsNullOrEmpty(chaveNfe))
                return;

            var geradorDeBarras = new Linear
            {
                Type = BarcodeType.CODE128,
                Data = chaveNfe
            };

            geradorDeBarras.drawBarcode(origem);

            SalvarImagemBanco(origem, chaveNfe);
        }

        private void SalvarImagemBanco(string arquivo, string chaveNfe)
        {
            using (var imagemForeground = Image.FromFile(arquivo))
            using (var ms = new MemoryStream())
            {
                // The image is re-encoded in the format it was loaded with.
                imagemForeground.Save(ms, imagemForeground.RawFormat);

                var fotoByte = ms.ToArray();
                // BitConverter gives pairs such as "1F-A0"; removing the dashes leaves "1FA0",
                // which follows 0x as a binary literal.
                var fotoHex = BitConverter.ToString(fotoByte).Replace("-", "");
                // Each single quote is doubled so the key fits inside the SQL string literal.
                var chave = chaveNfe.Replace("'", "''");

                RepositorioBaseEmpresarial.ObterInstancia
                                          .ExecutarComando(
                                                           $"UPDATE TMP_NFE_DANFE SET IM_CODIGO_BARRAS = CONVERT(VARBINARY(MAX) ,0x{fotoHex}) WHERE  NR_CHAVE_NFE = '{chave}'");
            }
        }
    }
}
