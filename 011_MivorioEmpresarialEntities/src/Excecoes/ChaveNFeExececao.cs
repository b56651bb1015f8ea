/*
 * Exception type whose constructor forwards a caller's error message unchanged.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ChaveNFeExececao : Exception
    {
        public ChaveNFeExececao(string mensagemErro) : base(mensagemErro)
        {
        }
    }
}
