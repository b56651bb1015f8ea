/*
 * Exception carrying a caller's message; ValidarFormaPagamentoExcecao derives from it.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class FormaPagamentoExcecao : Exception
    {
        public FormaPagamentoExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }
    }
}
