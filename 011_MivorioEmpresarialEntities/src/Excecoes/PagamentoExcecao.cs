/*
 * Exception carrying a caller's message; ValorPagamentoExcecao derives from it.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class PagamentoExcecao : Exception
    {
        public PagamentoExcecao(string mensagemErro)
            : base(mensagemErro)
        {

        }
    }
}
