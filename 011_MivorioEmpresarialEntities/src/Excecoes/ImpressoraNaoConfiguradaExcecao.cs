/*
 * Exception type that carries the caller's message and adds no other state.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ImpressoraNaoConfiguradaExcecao : Exception
    {
        public ImpressoraNaoConfiguradaExcecao(string mensagem)
            : base(mensagem)
        {

        }
    }
}
