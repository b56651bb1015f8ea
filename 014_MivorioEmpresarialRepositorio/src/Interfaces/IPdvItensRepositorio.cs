/*
 * Declares only the single-item DadosCalcularValorItem read, keyed by codigoLancamento and
 * codigoItem, with no all-items variant.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IPdvItensRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        DadosCalcularValorItem ObterDadosCalculoValorItem(int codigoLancamento, int codigoItem);
    }
}
