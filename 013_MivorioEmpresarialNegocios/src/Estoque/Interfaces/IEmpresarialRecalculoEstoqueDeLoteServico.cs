/*
 * Contract for async stock processing by lot from recalculation filters. The string progress
 * reporter is optional and defaults to null.
 */
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IEmpresarialRecalculoEstoqueDeLoteServico : IAutoInjecao
{
    Task<ServicoResposta> ProcessarEstoquePorLoteAsync(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso = null);
}
