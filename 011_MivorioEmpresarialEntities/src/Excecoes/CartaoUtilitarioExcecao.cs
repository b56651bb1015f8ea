/*
 * Exception type carrying only the message passed to its constructor.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class CartaoUtilitarioExcecao : Exception
    {
        public CartaoUtilitarioExcecao(string message) : base(message)
        {
        }
    }
}
