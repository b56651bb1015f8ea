/*
 * Exception type that passes its message argument unchanged to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class RejeicaoWebServiceExcecao : Exception
    {
        public RejeicaoWebServiceExcecao(string message) : base(message)
        {
        }
    }
}
