/*
 * Exception type with one constructor, which passes its message to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class EstoqueExcessao : Exception
    {
        public EstoqueExcessao(string message) : base(message)
        {
        }
    }
}
