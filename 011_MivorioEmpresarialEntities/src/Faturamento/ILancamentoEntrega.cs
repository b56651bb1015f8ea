/*
 * Posting that adds an optional delivery date to ILancamento.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface ILancamentoEntrega : ILancamento
    {
        DateTime? DataEntrega { get; set; }
    }
}
