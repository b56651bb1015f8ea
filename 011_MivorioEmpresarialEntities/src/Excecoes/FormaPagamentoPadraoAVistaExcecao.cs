/*
 * Parameterless exception that always carries the fixed text stored in the private constant
 * message.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class FormaPagamentoPadraoAVistaExcecao : Exception
    {
        private const string message = "FORMA DE PAGAMENTO PADRÃO À VISTA NÃO ENCONTRADO";

        public FormaPagamentoPadraoAVistaExcecao() : base(message)
        {
        }
    }
}
