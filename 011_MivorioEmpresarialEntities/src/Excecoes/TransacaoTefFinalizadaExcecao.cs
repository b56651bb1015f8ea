/*
 * Exception type that passes its String message straight to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class TransacaoTefFinalizadaExcecao : Exception
    {
        public TransacaoTefFinalizadaExcecao(String message) : base(message)
        {
        }
    }
}
