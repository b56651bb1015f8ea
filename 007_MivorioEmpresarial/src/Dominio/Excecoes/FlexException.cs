/*
 * Exception type that adds only a message constructor to Exception.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Excecoes
{
    public class FlexException : Exception
    {
        public FlexException(string message) : base(message) { }
    }
}
