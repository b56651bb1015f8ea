/*
 * Packs a folder into a .zip beside it and then deletes the folder, and one variant first runs a
 * caller's action so it can fill that folder. Both return false on any exception instead of
 * throwing.
 */
namespace Mivorio.Empresarial.Utilitarios
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Classe auxiliar criada para a exportação
    /// de um objeto para os respectivos arquivos
    /// suportados pelo utilitário.
    /// </summary>
    public static class UtilitariosGeracaoZipDados
    {
        /// <summary>
        /// The folder is created before funcao runs so the action can write into it. If funcao
        /// throws, the result is false and an already created folder stays on disk.
        /// </summary>
        public static bool ExportarZipAction(Action funcao, string nomePasta, string nomeArquivoCompactado, string caminhoArquivo = "")
        {
            try
            {
                if (!Directory.Exists(caminhoArquivo + "\\" + nomePasta))
                {
                    Directory.CreateDirectory(caminhoArquivo + "\\" + nomePasta);
                }

                funcao();

                // Example: caminhoArquivo "C:\saida" and nomeArquivoCompactado "lote" give
                // "C:\saida\lote.zip", while an empty caminhoArquivo gives the relative
                // "lote.zip".
                var arquivoZip = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivoCompactado + ".zip";
                if (!File.Exists(arquivoZip))
                {
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }
                else
                {
                    // An existing zip is deleted first because ZipFile.CreateFromDirectory throws
                    // when the destination file already exists.
                    File.Delete(arquivoZip);
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }

                // The folder is deleted recursively, so every file written into it exists
                // afterwards only inside the zip.
                Directory.Delete(caminhoArquivo + "\\" + nomePasta, true);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Zips whatever the folder already holds, and a missing folder is created empty, which
        /// gives an empty archive.
        /// </summary>
        public static bool ExportarZip(string nomePasta, string nomeArquivoCompactado, string caminhoArquivo = "")
        {
            try
            {
                if (!Directory.Exists(caminhoArquivo + "\\" + nomePasta))
                {
                    Directory.CreateDirectory(caminhoArquivo + "\\" + nomePasta);
                }

                var arquivoZip = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivoCompactado + ".zip";
                if (!File.Exists(arquivoZip))
                {
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }
                else
                {
                    File.Delete(arquivoZip);
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }

                Directory.Delete(caminhoArquivo + "\\" + nomePasta, true);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
