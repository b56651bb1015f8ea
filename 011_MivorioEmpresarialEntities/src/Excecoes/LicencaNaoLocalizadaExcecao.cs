using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção indicando que os dados informados na licença é nula
    /// </summary>
    public class LicencaNaoLocalizadaExcecao : Exception
    {
        /// <summary>
        /// Raised when no licence is found; the message text is passed by the caller.
        /// </summary>
        public LicencaNaoLocalizadaExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }
    }
}
