/*
 * Holds Status, Message and Errors; Errors has no initializer, so it stays null until assigned.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class RetornoCadastroUsuarioEdoc
    {
        #region Propriedades

        public bool Status { get; set; }
        public string Message { get; set; }
        public List<string> Errors { get; set; }

        #endregion Propriedades
    }
}
