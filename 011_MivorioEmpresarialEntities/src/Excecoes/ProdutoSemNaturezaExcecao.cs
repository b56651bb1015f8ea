/*
 * Exception type that forwards its single message argument to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ProdutoSemNaturezaExcecao : Exception
    {
        public ProdutoSemNaturezaExcecao(string message) : base(message)
        {
        }
    }
}
