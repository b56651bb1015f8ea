/*
 * Runs the stock recalculation as fixed sequences of services. After each step it checks the
 * step's response and returns the first failed one unchanged, so later steps do not run. The two
 * company flows clear the kardex, process stock by lote and then generate almoxarifado rows. The
 * retroactive entry variant also adds a subsequentes step. The ServerApp flow loads a queue and
 * sorts its items by which kardex counters are already filled. It then finishes earlier work,
 * computes cost, then stock and almoxarifado kardex, marks items processed and finally handles
 * cancelled entries.
 */
using System.Linq;
using System.Threading.Tasks;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class RecalculoEstoqueOrquestradorServico : AbstractServico, Mivorio.Empresarial.Negocios.Estoque.Interfaces.IRecalculoEstoqueOrquestradorServico, IAutoInjecao
    {
        private readonly IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico _limpezaServico;
        private readonly IEmpresarialRecalculoEstoqueDeLoteServico _loteServico;
        private readonly IEmpresarialRecalculoEstoqueAlmoxarifadoServico _almoxarifadoServico;
        private readonly IServerAppRecalculoEstoqueProcessamentoFilaServico _processamentoFilaServico;
        private readonly IServerAppRecalculoEstoqueKardexCustoServico _kardexCustoServico;
        private readonly IServerAppRecalculoEstoqueKardexEstoqueServico _kardexEstoqueServico;
        private readonly IServerAppRecalculoEstoqueKardexAlmoxarifadoServico _kardexAlmoxarifadoServico;
        private readonly IServerAppRecalculoEstoqueFinalizarFilaServico _finalizarFilaServico;
        private readonly IServerAppRecalculoEstoqueCanceladosServico _canceladosServico;
        private readonly IEmpresarialRecalculoEstoqueSubsequentesServico _subsequentesServico;

        public RecalculoEstoqueOrquestradorServico(
            IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico limpezaServico,
            IEmpresarialRecalculoEstoqueDeLoteServico loteServico,
            IEmpresarialRecalculoEstoqueAlmoxarifadoServico almoxarifadoServico,
            IServerAppRecalculoEstoqueProcessamentoFilaServico processamentoFilaServico,
            IServerAppRecalculoEstoqueKardexCustoServico kardexCustoServico,
            IServerAppRecalculoEstoqueKardexEstoqueServico kardexEstoqueServico,
            IServerAppRecalculoEstoqueKardexAlmoxarifadoServico kardexAlmoxarifadoServico,
            IServerAppRecalculoEstoqueFinalizarFilaServico finalizarFilaServico,
            IServerAppRecalculoEstoqueCanceladosServico canceladosServico,
            IEmpresarialRecalculoEstoqueSubsequentesServico subsequentesServico)
        {
            _limpezaServico = limpezaServico;
            _loteServico = loteServico;
            _almoxarifadoServico = almoxarifadoServico;
            _processamentoFilaServico = processamentoFilaServico;
            _kardexCustoServico = kardexCustoServico;
            _kardexEstoqueServico = kardexEstoqueServico;
            _kardexAlmoxarifadoServico = kardexAlmoxarifadoServico;
            _finalizarFilaServico = finalizarFilaServico;
            _canceladosServico = canceladosServico;
            _subsequentesServico = subsequentesServico;
        }

        public async Task<ServicoResposta> ExecutarRecalculoEstoqueEmpresarialAsync(
            Dtos.FiltrosRecalcularEstoqueEnvioDto filtros,
            System.IProgress<string> progresso = null)
        {
            // Invalid filters end the call with the base Response() before any step runs.
            if (!IsDtoValido<Dtos.FiltrosRecalcularEstoqueEnvioDto, Validators.FiltrosRecalcularEstoqueEnvioDtoValidator>(filtros))
                return Response();

            // Steps run in the order cleanup, lote, almoxarifado. This flow passes false as the
            // cleanup's third argument, while the retroactive flow passes true.
            var respostaLimpeza = await _limpezaServico.LimparKardexAsync(filtros, progresso, false).ConfigureAwait(false);
            if (!respostaLimpeza.IsSucesso)
                return respostaLimpeza;

            var respostaLote = await _loteServico.ProcessarEstoquePorLoteAsync(filtros, progresso).ConfigureAwait(false);
            if (!respostaLote.IsSucesso)
                return respostaLote;

            var respostaAlmoxarifado = await _almoxarifadoServico.GerarAlmoxarifadoAsync(filtros, progresso).ConfigureAwait(false);
            if (!respostaAlmoxarifado.IsSucesso)
                return respostaAlmoxarifado;

            return Response();
        }

        public async Task<ServicoResposta> ExecutarRecalculoEstoqueEmpresarialNotaEntradaRetroativaAsync(
            Dtos.FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // No validation and no progress reporter are used here. Cleanup receives true as its
            // third argument.
            var respostaLimpeza = await _limpezaServico.LimparKardexAsync(filtros, null, true).ConfigureAwait(false);
            if (!respostaLimpeza.IsSucesso)
                return respostaLimpeza;

            var respostaLote = await _loteServico.ProcessarEstoquePorLoteAsync(filtros, null).ConfigureAwait(false);
            if (!respostaLote.IsSucesso)
                return respostaLote;

            var respostaAlmoxarifado = await _almoxarifadoServico.GerarAlmoxarifadoAsync(filtros, null).ConfigureAwait(false);
            if (!respostaAlmoxarifado.IsSucesso)
                return respostaAlmoxarifado;

            // Runs only after the cleanup, lote and almoxarifado steps have succeeded, so it sees
            // the rows those steps created.
            var respostaSubsequentes = await _subsequentesServico.ProcessarSubsequentesAsync(filtros).ConfigureAwait(false);
            if (!respostaSubsequentes.IsSucesso)
                return respostaSubsequentes;

            return Response();
        }

        public async Task<ServicoResposta> ExecutarRecalculoEstoqueServerAppAsync(System.IProgress<DadosProgressoRecalculo> progresso = null)
        {
            var respFila = await _processamentoFilaServico.CarregarFilaAsync(progresso).ConfigureAwait(false);
            if (!respFila.IsSucesso) return respFila;

            var itens = respFila.Dados;
            // The three lists cover every item exactly once. A stock counter means the item goes
            // to jaProcessados. No stock counter but a cost counter means custoOk. Neither counter
            // means pendentes.
            var jaProcessados = itens.Where(f => f.MaterialKardexEstoque?.CodigoContador != null).ToList();
            var custoOk = itens.Where(f =>
                f.MaterialKardexEstoque?.CodigoContador == null &&
                f.MaterialKardexCusto?.CodigoContador != null).ToList();
            var pendentes = itens.Where(f =>
                f.MaterialKardexEstoque?.CodigoContador == null &&
                f.MaterialKardexCusto?.CodigoContador == null).ToList();

            if (jaProcessados.Count > 0)
            {
                // Items whose stock kardex counter is already set are only marked as processed,
                // not recalculated.
                progresso?.Report(new DadosProgressoRecalculo { Processo = "Recuperação", Mensagem = $"Finalizando {jaProcessados.Count:N0} registros já processados anteriormente..." });
                var respMarcarJaProcessados = await _finalizarFilaServico.MarcarFilaComoProcessadaAsync(jaProcessados, progresso).ConfigureAwait(false);
                if (!respMarcarJaProcessados.IsSucesso) return respMarcarJaProcessados;
            }

            if (pendentes.Count > 0)
            {
                // Only pendentes get cost computed. The custoOk items already have a cost counter
                // and skip this step.
                var respCusto = await _kardexCustoServico.AtualizarKardexCustoAsync(pendentes, progresso).ConfigureAwait(false);
                if (!respCusto.IsSucesso) return respCusto;
            }

            // Stock is processed in empresa, filial, material and movement-date order, then by
            // launch time. The stock kardex time is used first, then the queue item's own time.
            // Items with neither time use DateTime.MaxValue, so they come last among items with
            // the same date.
            var aptosEstoque = pendentes.Concat(custoOk)
                .OrderBy(f => f.CodigoEmpresa)
                .ThenBy(f => f.CodigoFilial)
                .ThenBy(f => f.CodigoMaterial)
                .ThenBy(f => f.DataMovkardex)
                .ThenBy(f => f.MaterialKardexEstoque?.DataHoraLancamento ?? f.DataHoraLancamento ?? System.DateTime.MaxValue)
                .ToList();

            // Items with NumeroTipoCalculo 1 skip the stock and almoxarifado kardex and are only
            // marked processed. Pending ones still went through the cost step above.
            var itensTipoCalculo1 = aptosEstoque.Where(f => f.NumeroTipoCalculo == 1).ToList();
            var paraEstoque = aptosEstoque.Where(f => f.NumeroTipoCalculo != 1).ToList();

            if (paraEstoque.Count > 0)
            {
                // Stock kardex runs before almoxarifado kardex, and marking comes last. A failure
                // in either kardex step returns before the batch is marked.
                var respEstoque = await _kardexEstoqueServico.AtualizarKardexEstoqueAsync(paraEstoque, progresso).ConfigureAwait(false);
                if (!respEstoque.IsSucesso) return respEstoque;

                var respAlmoxarifado = await _kardexAlmoxarifadoServico.AtualizarKardexAlmoxarifadoAsync(paraEstoque, progresso).ConfigureAwait(false);
                if (!respAlmoxarifado.IsSucesso) return respAlmoxarifado;

                var respMarcar = await _finalizarFilaServico.MarcarFilaComoProcessadaAsync(paraEstoque, progresso).ConfigureAwait(false);
                if (!respMarcar.IsSucesso) return respMarcar;
            }

            if (itensTipoCalculo1.Count > 0)
            {
                // These items are marked only after the paraEstoque batch succeeds or when that
                // batch is empty.
                var respMarcarTipo1 = await _finalizarFilaServico.MarcarFilaComoProcessadaAsync(itensTipoCalculo1, progresso).ConfigureAwait(false);
                if (!respMarcarTipo1.IsSucesso) return respMarcarTipo1;
            }

            // Runs even when the queue produced no items. The import flag it reads is handed to
            // the cancelled-entries step.
            var importacaoDados = await _processamentoFilaServico.ObterIsEstoqueImportacaoDadosAsync().ConfigureAwait(false);
            var respCancelados = await _canceladosServico.MarcarCanceladosSemKardexAsync(importacaoDados, progresso).ConfigureAwait(false);
            if (!respCancelados.IsSucesso) return respCancelados;

            return Response();
        }

    }
}
