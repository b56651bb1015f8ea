using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// Orquestrador principal do recalculo de estoque.
    /// Implementa a interface <see cref="IEmpresarialRecalculoEstoqueOrquestradorServico"/> e coordena as 3 etapas do processamento:
    /// </summary>
    /// <remarks>
    /// Fluxo de execucao:
    /// <list type="number">
    ///   <item>Validacao dos filtros de entrada via validador</item>
    ///   <item>Etapa 1 - Limpeza do kardex de estoque</item>
    ///   <item>Etapa 2 - Recalculo do estoque por lote</item>
    ///   <item>Etapa 3 - Recalculo do estoque de almoxarifado</item>
    /// </list>
    ///
    /// Cada etapa recebe o <see cref="IProgress{T}"/> para feedback visual ao interessado.
    ///
    /// Fluxo de controle:
    /// <list type="bullet">
    ///   <item>Retorna <see cref="ServicoResposta"/> em caso de falha de validacao - interrompe fluxo</item>
    ///   <item>Cada etapa retorna <see cref="ServicoResposta"/> com sucesso/erro - em caso de erro o orquestrador interrompe e retorna a resposta da etapa</item>
    /// </list>
    /// </remarks>
    public class EmpresarialRecalculoEstoqueOrquestradorServico
        : AbstractServico, IEmpresarialRecalculoEstoqueOrquestradorServico
    {
        private readonly IEmpresarialRecalculoEstoqueAlmoxarifadoServico _almoxarifadoServico;
        private readonly IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico _limpezaServico;
        private readonly IEmpresarialRecalculoEstoqueDeLoteServico _loteServico;

        public EmpresarialRecalculoEstoqueOrquestradorServico(
            IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico limpezaServico,
            IEmpresarialRecalculoEstoqueDeLoteServico loteServico,
            IEmpresarialRecalculoEstoqueAlmoxarifadoServico almoxarifadoServico)
        {
            _limpezaServico = limpezaServico;
            _loteServico = loteServico;
            _almoxarifadoServico = almoxarifadoServico;
        }
        /// <inheritdoc />
        public async Task<ServicoResposta> ExecutarRecalculoEstoqueAsync(
            FiltrosRecalcularEstoqueEnvioDto filtros,
            IProgress<string> progresso = null)
        {
            // Invalid filters stop the flow before any step touches data; Response() then carries
            // whatever the validation recorded on this service.
            if (!IsDtoValido<FiltrosRecalcularEstoqueEnvioDto, FiltrosRecalcularEstoqueEnvioDtoValidator>(filtros))
            {
                // Returned from the base service rather than built here, so the validation outcome
                // reaches the caller through the shared response.
                return Response();
            }

            // Step 1 must run first: the batch and warehouse recalculations that follow depend on
            // the stock ledger having been cleared for the same filters.
            var resposta = await _limpezaServico
                .LimparKardexAsync(filtros, progresso)
                .ConfigureAwait(false);

            // A failed step returns its own response unchanged, so the caller sees that step's
            // error and no later step runs; earlier steps are not undone.
            if (!resposta.IsSucesso)
            {
                return resposta;
            }

            // Step 2 runs only after a successful clear; it receives the same filters and progress
            // reporter as the other steps.
            resposta = await _loteServico
                .ProcessarEstoquePorLoteAsync(filtros, progresso)
                .ConfigureAwait(false);

            if (!resposta.IsSucesso)
            {
                return resposta;
            }

            // Step 3 runs last, after batch stock has been recalculated.
            resposta = await _almoxarifadoServico
                .GerarAlmoxarifadoAsync(filtros, progresso)
                .ConfigureAwait(false);

            if (!resposta.IsSucesso)
            {
                return resposta;
            }

            // Reached only when all three steps succeed.
            return Response();
        }
    }
}
