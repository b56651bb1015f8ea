/*
 * Declares DadosCalcularValorItem reads: one entry for a codigoLancamento and codigoItem pair, or
 * every entry of a codigoLancamento, returned as IEnumerable rather than List.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface INotaVendaItensRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        DadosCalcularValorItem ObterDadosCalculoValorItem(int codigoLancamento, int codigoItem);
        IEnumerable<DadosCalcularValorItem> ObterTodosDadosCalculoValorItem(int codigoLancamento);
    }
}
