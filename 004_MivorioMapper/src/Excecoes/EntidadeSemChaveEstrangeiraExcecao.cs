/*
 * Exception that passes a caller-supplied message unchanged to the base Exception constructor.
 */
using System;

namespace Mivorio.Mapper.Excecoes
{
    public class EntidadeSemChaveEstrangeiraExcecao : Exception
    {
        public EntidadeSemChaveEstrangeiraExcecao(string mensagem) : base(mensagem)
        {

        }
    }
}
