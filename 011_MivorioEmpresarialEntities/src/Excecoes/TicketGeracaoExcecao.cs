/*
 * Exception type carrying nothing but the message given at construction.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class TicketGeracaoExcecao : Exception
    {
        public TicketGeracaoExcecao(string mensagem)
            : base(mensagem)
        {
        }
    }
}
