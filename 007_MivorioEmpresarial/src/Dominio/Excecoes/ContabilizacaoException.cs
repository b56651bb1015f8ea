/*
 * Exception type that adds only a message constructor to Exception.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Excecoes
{
    public class ContabilizacaoException : Exception
    {
        public ContabilizacaoException(string message) : base(message) { }
    }
}
