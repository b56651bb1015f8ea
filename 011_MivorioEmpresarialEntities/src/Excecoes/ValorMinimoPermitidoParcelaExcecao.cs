/*
 * Exception type that hands the caller's error message to Exception unchanged.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ValorMinimoPermitidoParcelaExcecao : Exception
    {
        public ValorMinimoPermitidoParcelaExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }
    }
}
