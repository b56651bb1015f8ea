/*
 * Contract with three async recalculation entry points. One handles retroactive entry notes from
 * filters. One runs from filters with optional string progress. The server-app run takes no
 * filters and reports DadosProgressoRecalculo progress instead of strings.
 */
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IRecalculoEstoqueOrquestradorServico : IAutoInjecao
{
    Task<ServicoResposta> ExecutarRecalculoEstoqueEmpresarialNotaEntradaRetroativaAsync(FiltrosRecalcularEstoqueEnvioDto filtros);

    Task<ServicoResposta> ExecutarRecalculoEstoqueEmpresarialAsync(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso = null);

    Task<ServicoResposta> ExecutarRecalculoEstoqueServerAppAsync(IProgress<Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.DadosProgressoRecalculo> progresso = null);
}
