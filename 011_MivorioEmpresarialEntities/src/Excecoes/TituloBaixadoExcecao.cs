/*
 * Exception type that forwards its constructor message to Exception unchanged.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class TituloBaixadoExcecao : Exception
    {
        public TituloBaixadoExcecao(string message) : base(message)
        {
        }
    }
}
