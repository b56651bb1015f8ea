using System;
using System.IO;
using System.IO.Compression;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioZip
    {
        /// <summary>
        /// Zipa arquivos dentro de uma função e depois, retornar a ação
        /// </summary>
        /// <param name="funcao"></param>
        /// <param name="nomePasta"></param>
        /// <param name="nomeArquivoCompactado"></param>
        /// <param name="caminhoArquivo"></param>
        /// <returns></returns>
        public static bool ZiparArquivos(Action funcao, string nomePasta, string nomeArquivoCompactado, string caminhoArquivo = "")
        {
            // Any failure, including one thrown by funcao, is turned into false with no details.
            try
            {
                //Casx não exista a pasta, ela será criada.
                if (!Directory.Exists(caminhoArquivo + "\\" + nomePasta))
                    Directory.CreateDirectory(caminhoArquivo + "\\" + nomePasta);

                //Bloco repassado a ação que irá ocorrer e dessa forma gerar os caminhos dos arquivos.
                funcao.Invoke();

                //Realiza o processo de compactar
                var arquivoZip = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivoCompactado + ".zip";
                if (!File.Exists(arquivoZip))
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                else
                {
                    // An existing zip is deleted first, because CreateFromDirectory throws if the
                    // target file already exists.
                    File.Delete(arquivoZip);
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }
                    
                //Deleta o diretório que gerou os arquivos compactados
                Directory.Delete(caminhoArquivo + "\\" + nomePasta, true);

                //Retorna que deu certo
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike ZiparArquivos, no files are produced here; a folder that did not exist is created
        /// empty, zipped and then deleted.
        /// </summary>
        public static bool ZiparPasta(string nomePasta, string nomeArquivoCompactado, string caminhoArquivo = "")
        {
            try
            {
                if (!Directory.Exists(caminhoArquivo + "\\" + nomePasta))
                    Directory.CreateDirectory(caminhoArquivo + "\\" + nomePasta);

                //Realiza o processo de compactar
                var arquivoZip = (!string.IsNullOrEmpty(caminhoArquivo) ? caminhoArquivo + "\\" : "") + nomeArquivoCompactado + ".zip";
                if (!File.Exists(arquivoZip))
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                else
                {
                    File.Delete(arquivoZip);
                    ZipFile.CreateFromDirectory(caminhoArquivo + "\\" + nomePasta, arquivoZip);
                }

                //Deleta o diretório que gerou os arquivos compactados
                Directory.Delete(caminhoArquivo + "\\" + nomePasta, true);

                //Retorna que deu certo
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
