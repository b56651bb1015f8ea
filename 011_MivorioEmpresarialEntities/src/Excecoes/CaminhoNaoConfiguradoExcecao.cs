/*
 * Exception that forwards a caller's message to Exception, so this case can be caught by its own
 * type.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class CaminhoNaoConfiguradoExcecao : Exception
    {
        public CaminhoNaoConfiguradoExcecao(string mensagem) : base(mensagem)
        {
        }
    }
}
