/*
 * Exception whose message embeds the ticket code, so code 42 ends the text with "Nº 42".
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class TicketGeradoExcecao : Exception
    {
        public TicketGeradoExcecao(int codigoTicket)
            : base(String.Format("O TICKET ATUAL JÁ ENCONTRA-SE FATURADO, LANÇAMENTO Nº {0}", codigoTicket))
        {
        }

    }
}
