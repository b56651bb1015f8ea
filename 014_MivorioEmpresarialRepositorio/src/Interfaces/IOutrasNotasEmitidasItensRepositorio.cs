/*
 * Declares OutrasNotasItens reads by note code, plus the same pair of DadosCalcularValorItem reads
 * as INotaVendaItensRepositorio: one item by codigoLancamento and codigoItem, or all items of a
 * codigoLancamento.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IOutrasNotasEmitidasItensRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        List<OutrasNotasItens> ObterItensPorCodigoNota(int codigoNota);
        DadosCalcularValorItem ObterDadosCalculoValorItem(int codigoLancamento, int codigoItem);
        IEnumerable<DadosCalcularValorItem> ObterTodosDadosCalculoValorItem(int codigoLancamento);
    }
}
