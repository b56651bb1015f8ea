/*
 * Exception that carries an Erro value, set once in the constructor, alongside its message.
 */
using System;

namespace Mivorio.Ecommerce.Excecoes
{
    public class ExcecaoEcommerce : Exception
    {
        public Erro Erro { get; }

        public ExcecaoEcommerce(Erro erro, string mensagem) : base(mensagem)
        {
            Erro = erro;
        }
    }
}
