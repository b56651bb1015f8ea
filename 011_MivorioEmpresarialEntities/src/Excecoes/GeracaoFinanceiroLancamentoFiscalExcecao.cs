/*
 * Exception type whose single constructor forwards the given message to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class GeracaoFinanceiroLancamentoFiscalExcecao : Exception
    {
        public GeracaoFinanceiroLancamentoFiscalExcecao(string message) : base(message)
        {

        }
    }
}
