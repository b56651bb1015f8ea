/*
 * Builds an attachment from a file path: the constructor rejects a blank or missing path, then
 * keeps only the file name and reads the whole file into memory.
 */
using System;
using System.IO;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class AnexoDto
    {
        public string NomeArquivo { get; set; }
        /// <summary>
        /// Computed from the name on each read and includes the dot, so "nota.pdf" gives ".pdf".
        /// </summary>
        public string ExtensaoArquivo => Path.GetExtension(NomeArquivo);
        public byte[] Conteudo { get; set; }
        public AnexoDto(string caminho)
        {
            if (string.IsNullOrWhiteSpace(caminho))
            {
                throw new ArgumentException("Caminho do arquivo não informado.", nameof(caminho));
            }

            if (!File.Exists(caminho))
            {
                throw new FileNotFoundException("Arquivo não encontrado.", caminho);
            }

            NomeArquivo = Path.GetFileName(caminho);
            Conteudo = File.ReadAllBytes(caminho);
        }
    }
}
