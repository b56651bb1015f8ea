/*
 * Exception that wraps another exception under a new message and keeps a second reference to it.
 */
using System;

namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class Excessao : Exception
    {
        private Exception minhaException;

        /// <summary>
        /// ex goes both to the base constructor and to the field, so GetMinhaException returns the
        /// same object as InnerException. Both are null when ex is null.
        /// </summary>
        public Excessao(string mensagem, Exception ex) : base(mensagem, ex)
        {
            this.minhaException = ex;
        }

        public Exception GetMinhaException()
        {
            return minhaException;
        }
    }
}
