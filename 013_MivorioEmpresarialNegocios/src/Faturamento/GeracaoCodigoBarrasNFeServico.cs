/*
 * Renders an NF-e key string as a Code 128 barcode, saves it as a JPEG at a local path, then reads
 * that file back and stores its bytes against a DANFE record. Gerar must write the file before
 * SalvarImagemBanco runs, because the database copy is read from disk rather than from the bitmap
 * in memory.
 */
using System.IO;
using System.Drawing;
using iTextSharp.text.pdf;
using Mivorio.Empresarial.DBO;
using System.Drawing.Imaging;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Repositorio.Danfe;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class GeracaoCodigoBarrasNFeServico
    {
        private readonly IRepositorioBase _repositorioBase;
        public GeracaoCodigoBarrasNFeServico(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }


        private void SalvarImagemBanco(string origem, int codigo)
        {
            using (var fileStream = new FileStream(origem, FileMode.Open, FileAccess.Read))
            {
                var binaryReader = new BinaryReader(fileStream);
                // Reads the whole file in one call, sized by the stream length cast to int, and
                // hands the bytes to the repository under the given code.
                var fileBytes = binaryReader.ReadBytes((int)fileStream.Length);
                new DanfeRepositorio(_repositorioBase).AtualizarCodBarrasDanfe(codigo, fileBytes);
            }
        }


        public void Gerar(int codigo, string chaveNfe, string origem)
        {
            // A null key returns silently, so neither the file nor the database record is written.
            if (chaveNfe == null)
            {
                return;
            }

            var barcode128 = new Barcode128
            {
                CodeType = 199,
                Code = chaveNfe,
                BarHeight = 50.0f,                
                N = 3.0f,
            };

            //salva localmente
            var bm = barcode128.CreateDrawingImage(Color.Black, Color.White);
            // This path is the one SalvarImagemBanco reopens next, so both calls must receive the
            // same origem.
            bm.Save(origem, ImageFormat.Jpeg);

            //salva no banco de dados
            SalvarImagemBanco(origem, codigo);
        }
    }
}
