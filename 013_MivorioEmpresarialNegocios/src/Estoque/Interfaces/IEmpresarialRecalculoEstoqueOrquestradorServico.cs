using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces
{
    /// <summary>
    /// Contrato do servico orquestrador do recalculo de estoque.
    /// Permite injecao de dependencia e facilita testes unitarios com mocks.
    /// </summary>
    public interface IEmpresarialRecalculoEstoqueOrquestradorServico : IAutoInjecao
    {
        /// <summary>
        /// Executa o fluxo completo de recalculo de estoque.
        /// </summary>
        /// <param name="filtros">DTO com os parametros de execucao (validado pelo servico antes do processamento)</param>
        /// <param name="progresso">Interface de progresso para notificar eventos ao interessado (null = sem notificacao)</param>
        /// <returns>Resposta de execucao com mensagem de sucesso ou erro</returns>
        Task<ServicoResposta> ExecutarRecalculoEstoqueAsync(
            FiltrosRecalcularEstoqueEnvioDto filtros,
            IProgress<string> progresso = null);
    }
}
