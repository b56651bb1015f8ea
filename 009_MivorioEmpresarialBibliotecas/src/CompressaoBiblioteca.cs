/*
 * Compresses one file into a new file at the same path with ".gz" appended, by streaming the
 * source bytes through a GZipStream that writes into that new file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Mivorio.Empresarial.Bibliotecas
{
    public class CompressaoBiblioteca
    {
        public void ComprimirArquivo(string caminhoArquivo)
        {
            using (FileStream origem = new FileStream(caminhoArquivo, FileMode.Open, FileAccess.ReadWrite))
            {
                // FileMode.CreateNew throws IOException if the .gz file already exists, so an
                // earlier output is never overwritten.
                using (FileStream destino = new FileStream(caminhoArquivo + ".gz", FileMode.CreateNew))
                {
                    // The GZipStream is disposed before the destination stream, which writes its
                    // final compressed data into the file.
                    using (GZipStream compactar = new GZipStream(destino, CompressionMode.Compress))
                    {
                        origem.CopyTo(compactar);
                    }
                }
            }
        }
    }
}
