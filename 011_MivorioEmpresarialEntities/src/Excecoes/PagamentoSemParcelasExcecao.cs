/*
 * Exception type that adds nothing beyond the message given to its constructor.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class PagamentoSemParcelasExcecao : Exception
    {
        public PagamentoSemParcelasExcecao(string mensagemErro)
            : base(mensagemErro)
        {

        }
    }
}
