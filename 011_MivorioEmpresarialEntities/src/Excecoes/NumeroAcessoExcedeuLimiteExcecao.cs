/*
 * Exception type that passes its caller-supplied error text to Exception without change.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class NumeroAcessoExcedeuLimiteExcecao : Exception
    {
        public NumeroAcessoExcedeuLimiteExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }
    }
}
