/*
 * Contract for an async subsequentes processing step that takes only recalculation filters and has
 * no progress reporter.
 */
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IEmpresarialRecalculoEstoqueSubsequentesServico : IAutoInjecao
{
    Task<ServicoResposta> ProcessarSubsequentesAsync(FiltrosRecalcularEstoqueEnvioDto filtros);
}
