/*
 * Describes one document by its file, category and client codes, title, note, robot flag,
 * attribute block and recipient list.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class DadosDocumentoEdoc
    {
        #region Propriedades

        /// <summary>
        /// Atributo and UsuarioDestino start as empty instances, so callers can fill them without a
        /// null check; an empty list means no recipients.
        /// </summary>
        public AtributoDadosDocumentoEdoc Atributo { get; set; } = new AtributoDadosDocumentoEdoc();
        public string CodigoArquivo { get; set; }
        public string CodigoCategoria { get; set; }
        public string CodigoCliente { get; set; }
        public string Observacao { get; set; }
        public bool PostedByRobot { get; set; }
        public string Titulo { get; set; }
        public List<UsuarioEdoc> UsuarioDestino { get; set; } = new List<UsuarioEdoc>();

        #endregion Propriedades
    }
}
