/*
 * Distinct exception type that hands its message straight to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ContratoRcvExcecao : Exception
    {
        public ContratoRcvExcecao(string mensagem)
            : base(mensagem)
        {

        }
    }
}
