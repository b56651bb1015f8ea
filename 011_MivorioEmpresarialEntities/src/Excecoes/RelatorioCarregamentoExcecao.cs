/*
 * Exception type that adds no members beyond forwarding its message to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class RelatorioCarregamentoExcecao : Exception
    {
        public RelatorioCarregamentoExcecao(string message) : base(message)
        {
        }
    }
}
