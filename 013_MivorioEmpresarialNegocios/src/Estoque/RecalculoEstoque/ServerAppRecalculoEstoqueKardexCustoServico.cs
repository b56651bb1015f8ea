/*
 * Recalculates the running cost kardex for queued stock movements and then copies the resulting
 * average costs onto the material stock rows. Queue items of calculation type 0 or 1 are grouped
 * by material, and up to eight materials run at once. Each material is split into company/branch
 * subgroups that run one after another. For each subgroup, the state of the last numbered kardex
 * row is loaded, and the pending rows are walked in queue order, updating that state and numbering
 * each row. The rows are then written in parallel, and the final average cost is pushed to the
 * stock table. Progress goes through an optional IProgress sink, throttled to one update per
 * second.
 */
using LinqToDB;
using Tabelas = Mivorio.Empresarial.BD.Tabelas;
using LinqToDB.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// Opens new connections from the injected context for each material, each written row and each
    /// configuration or stock query, so concurrent tasks never share a connection.
    /// </summary>
    public class ServerAppRecalculoEstoqueKardexCustoServico : AbstractServico, IServerAppRecalculoEstoqueKardexCustoServico, IAutoInjecao
    {
        /// <summary>
        /// Acts as the connection factory: it is passed down as the source of fresh connections for
        /// reads and writes.
        /// </summary>
        private readonly IBancoContexto _repositorio;
        /// <summary>
        /// Upper limit on how many materials are processed at the same time.
        /// </summary>
        private const int GrauParalelismo = 8;
        /// <summary>
        /// Upper limit on concurrent row writes within one subgroup. Each material task keeps its
        /// own read connection open while it writes, so up to 8 read connections plus 8 × 4 write
        /// connections can be open at once.
        /// </summary>
        private const int GrauParalelismoEscrita = 4;
        /// <summary>
        /// Minimum time between incremental progress reports, used both while recalculating and
        /// while writing.
        /// </summary>
        private static readonly TimeSpan IntervaloReportProgresso = TimeSpan.FromSeconds(1);

        public ServerAppRecalculoEstoqueKardexCustoServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        /// <summary>
        /// Waits for every material task to finish before sending the final report and returning
        /// the standard response. A failure in any task surfaces through Task.WhenAll.
        /// </summary>
        public async Task<ServicoResposta> AtualizarKardexCustoAsync(
            List<Tabelas.ServerApp.MaterialEstoqueFila> filaProcessamento,
            IProgress<DadosProgressoRecalculo> progresso = null)
        {
            // Read once before the parallel work starts, so every material uses the same
            // count-cost setting.
            bool recalculaCustoContagem = await ObterIsRecalcularCustoContagemAsync();
            // Only queue items whose NumeroTipoCalculo is 0 or 1 are processed. Grouping by
            // material lets each task own one material's kardex sequence without other tasks
            // touching it.
            var agrupado = filaProcessamento.Where(item => 0 == item.NumeroTipoCalculo || 1 == item.NumeroTipoCalculo).GroupBy(item => item.CodigoMaterial).ToList();
            int totalGrupos = agrupado.Count;
            // Counts the whole queue, including items left out by the filter above, so the
            // starting message may show more movements than are actually processed.
            int totalMovimentos = filaProcessamento.Count;

            progresso?.Report(new DadosProgressoRecalculo
            {
                Processo = "Kardex de custo",
                Mensagem = $"Iniciando: {totalMovimentos:N0} movimentos em {totalGrupos:N0} materiais...",
                TotalItens = totalMovimentos,
                ItensProcessados = 0
            });

            int processados = 0;
            SemaphoreSlim semaforo = new SemaphoreSlim(GrauParalelismo, GrauParalelismo);
            object sincronizacao = new object();

            await Task.WhenAll(
                agrupado.Select(async grupo =>
                {
                    // Each group waits on the semaphore, so at most GrauParalelismo tasks are past
                    // this point. The finally block releases the slot even when processing throws.
                    await semaforo.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        // A dedicated connection for this material's reads. The shared context is
                        // passed as the factory for the write and stock-update connections.
                        using (IBancoContexto repositorioLocal = _repositorio.ObterNovaConexao())
                            await ProcessarGrupoAsync(repositorioLocal, _repositorio, grupo.Key, grupo, recalculaCustoContagem, progresso).ConfigureAwait(false);

                        // The lock protects the shared counter and keeps the percentage messages
                        // consistent. With no progress sink the lambda returns after counting, and
                        // the finally block still releases the semaphore.
                        lock (sincronizacao)
                        {
                            processados++;
                            if (null == progresso)
                                return;

                            // Integer percentage of finished materials. For example, 3 of 8 gives
                            // 0.375 × 100 = 37.5, which becomes 37.
                            int pct = (int)((processados / (double)totalGrupos) * 100);
                            progresso.Report(new DadosProgressoRecalculo { Mensagem = $"Kardex custo: {pct}% — {processados:N0} de {totalGrupos:N0} materiais concluídos" });
                        }
                    }
                    finally
                    {
                        semaforo.Release();
                    }
                })
            ).ConfigureAwait(false);

            progresso?.Report(new DadosProgressoRecalculo
            {
                Mensagem = $"Kardex de custo concluído: {totalGrupos:N0} materiais, {totalMovimentos:N0} movimentos",
                Produto = string.Empty,
                ItensProcessados = 0
            });

            return Response();
        }

        /// <summary>
        /// Uses one connection for all subgroups of the material and processes them in sequence.
        /// </summary>
        private async Task ProcessarGrupoAsync(
            IBancoContexto repositorio,
            IBancoContexto fabricaRepositorio,
            int cdMaterial,
            IEnumerable<Tabelas.ServerApp.MaterialEstoqueFila> itens,
            bool recalculaCustoContagem,
            IProgress<DadosProgressoRecalculo> progresso)
        {
            // O mesmo CdMaterial pode ter movimentos em mais de uma empresa/filial,
            // preservando o agrupamento original antes da paralelização por material.
            System.Collections.Generic.List<System.Linq.IGrouping<(int CodigoEmpresa, int CodigoFilial), Mivorio.Empresarial.BD.Tabelas.ServerApp.MaterialEstoqueFila>> agrupadoPorEmpresaFilial = System.Linq.Enumerable.ToList<System.Linq.IGrouping<(int CodigoEmpresa, int CodigoFilial), Tabelas.ServerApp.MaterialEstoqueFila>>(
                System.Linq.Enumerable.GroupBy(
                    itens,
                    i => (i.CodigoEmpresa, i.CodigoFilial)
                )
            );

            foreach (System.Linq.IGrouping<(int CodigoEmpresa, int CodigoFilial), Mivorio.Empresarial.BD.Tabelas.ServerApp.MaterialEstoqueFila> subGrupo in agrupadoPorEmpresaFilial)
            {
                // Each company/branch pair has its own kardex sequence and counter, so subgroups
                // are recalculated independently, each from its own last processed row.
                await ProcessarSubGrupoAsync(
                    repositorio,
                    fabricaRepositorio,
                    subGrupo.Key.CodigoEmpresa,
                    subGrupo.Key.CodigoFilial,
                    cdMaterial,
                    subGrupo,
                    recalculaCustoContagem,
                    progresso).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Pending rows are matched to queue items by (origin, entry, item). Rows that no queue
        /// item matches stay pending, with CodigoContador still null. The result is written only
        /// after the whole subgroup has been calculated in memory.
        /// </summary>
        private async Task ProcessarSubGrupoAsync(
            IBancoContexto repositorio,
            IBancoContexto fabricaRepositorio,
            int cdEmpresa,
            int cdFilial,
            int cdMaterial,
            IEnumerable<Tabelas.ServerApp.MaterialEstoqueFila> itens,
            bool recalculaCustoContagem,
            IProgress<DadosProgressoRecalculo> progresso)
        {
            progresso?.Report(new DadosProgressoRecalculo { Produto = $"[Custo] Filial {cdFilial} / Material {cdMaterial} — buscando pendentes" });

            // Starting state: the row with the highest counter, or an all-zero state when none
            // exists, in which case numbering starts at 1.
            UltimoMovimentoProcessadoKardexCusto ultimoMovimento = await BuscarUltimoMovimentoProcessadoAsync(repositorio, cdEmpresa, cdFilial, cdMaterial).ConfigureAwait(false);
            List<Tabelas.MaterialKardexCusto> todosPendentes = await BuscarTodosPendentesPorMaterialAsync(repositorio, cdEmpresa, cdFilial, cdMaterial).ConfigureAwait(false);

            // A queue item's CodigoIdItemLancamento is compared against the pending row's
            // CodigoItem. Several pending rows can share one key, and they keep the order set by
            // the query.
            Dictionary<(int CodigoOrigem, int CodigoLancamento, int CodigoItem), List<Tabelas.MaterialKardexCusto>> pendentesPorChave = System.Linq.Enumerable.ToDictionary(
                System.Linq.Enumerable.GroupBy(todosPendentes, m => (m.CodigoOrigem, m.CodigoLancamento, m.CodigoItem)),
                g => g.Key, // Empresa/filial/material já garantidos pelo agrupamento externo.
                g => g.ToList()
            );

            // Reuses the sequence if it is already a list; otherwise it is materialized once
            // before the loop.
            var filaLista = itens is System.Collections.Generic.IList<Tabelas.ServerApp.MaterialEstoqueFila> lista ? lista : System.Linq.Enumerable.ToList(itens);

            int atualizadoKardex = 0;
            int reportadoKardex = 0;
            var ultimoReport = DateTime.UtcNow;
            var movimentosAtualizados = new System.Collections.Generic.List<Tabelas.MaterialKardexCusto>(todosPendentes.Count);

            // Queue order decides the order in which movements affect balance and cost, not the
            // query order of the pending rows.
            foreach (Tabelas.ServerApp.MaterialEstoqueFila item in filaLista)
            {
                var chave = (item.CodigoOrigem, item.CodigoLancamento, item.CodigoIdItemLancamento);
                if (!pendentesPorChave.TryGetValue(chave, out List<Tabelas.MaterialKardexCusto> pendentesItem))
                    continue;

                // Removing the key means a duplicate queue item for the same movement finds
                // nothing and is skipped, so no row is applied twice.
                pendentesPorChave.Remove(chave);
                int posicao = 1;

                // The order of steps matters. Apply updates balance and values, normalize derives
                // the average cost, prepare copies that state onto the row, and only then does the
                // current balance become the next row's previous balance.
                foreach (Tabelas.MaterialKardexCusto movimentoPendente in pendentesItem)
                {
                    AplicarValorMovimento(ultimoMovimento, movimentoPendente, recalculaCustoContagem);
                    NormalizarValorMovimento(ultimoMovimento, recalculaCustoContagem);
                    PrepararMovimento(ultimoMovimento, movimentoPendente, posicao);
                    movimentosAtualizados.Add(movimentoPendente);
                    ultimoMovimento.NumeroAnterior = ultimoMovimento.NumeroSaldo;
                    posicao += 1;
                }

                // Counters stay consecutive across keys. With Contador 10 and a key of 2 rows, the
                // rows get 11 and 12, and Contador becomes 12.
                ultimoMovimento.Contador += pendentesItem.Count;

                atualizadoKardex += 1;
                var agora = DateTime.UtcNow;
                // Reports how many queue items were matched since the last report, not how many
                // kardex rows, and at most once per interval.
                if (null != progresso && (agora - ultimoReport) >= IntervaloReportProgresso)
                {
                    int itensProcessadosDesdeUltimoReport = atualizadoKardex - reportadoKardex;
                    progresso.Report(new DadosProgressoRecalculo { ItensProcessados = itensProcessadosDesdeUltimoReport });
                    ultimoReport = agora;
                    reportadoKardex = atualizadoKardex;
                }
            }

            progresso?.Report(new DadosProgressoRecalculo { Produto = $"[Custo] Filial {cdFilial} / Material {cdMaterial} — gravando {movimentosAtualizados.Count:N0} movimentos" });

            // Writes finish before the stock update, because that update reads the kardex rows
            // just written.
            await GravarMovimentosEmParaleloAsync(fabricaRepositorio, movimentosAtualizados, cdFilial, cdMaterial, progresso).ConfigureAwait(false);
            await AtualizarCustoEstoqueAsync(fabricaRepositorio, cdEmpresa, cdFilial, cdMaterial).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes the outflow at the final average cost only while the result stays positive. With
        /// 100 in value, an outflow of 3 at 20 leaves 40, while an outflow of 6 would give -20, so
        /// the value stays at 100 and normalization decides next.
        /// </summary>
        private static void AbaterValorEstoqueFinalMedio(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, decimal numeroSaida)
        {
            decimal novoValorFinalMedio = ultimoMovimento.ValorEstoqueFinalMedio - (numeroSaida * ultimoMovimento.ValorCustoFinalMedio);
            if (novoValorFinalMedio > decimal.Zero)
                ultimoMovimento.ValorEstoqueFinalMedio = novoValorFinalMedio;
        }

        /// <summary>
        /// Values whose integer part has 14 or more characters, a minus sign included, are stored
        /// as zero. Otherwise the value is rounded to 2 places with the default banker's rounding,
        /// for example 10 × 1.23456 = 12.3456 → 12.35.
        /// </summary>
        private static decimal CalcularValorEstoqueComTruncate(decimal saldo, decimal custoUnitario)
        {
            decimal produto = saldo * custoUnitario;
            decimal parteInteira = Math.Truncate(produto);
            return parteInteira.ToString().Length >= 14 ? decimal.Zero : Math.Round(produto, 2);
        }

        private static decimal TruncarCincoDecimais(decimal valor)
        {
            return Math.Truncate(valor * 100000) / 100000;
        }

        /// <summary>
        /// Rounds midpoints away from zero, for example 0.123455 → 0.12346.
        /// </summary>
        private static decimal ArredondarCincoDecimais(decimal valor)
        {
            return Math.Round(valor, 5, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Count movement. NumeroSaldo has already been updated by the caller. With an outflow, the
        /// unit cost is taken from the row when the setting is off; otherwise it is taken when the
        /// setting is on. Either way, a zero row cost is ignored.
        /// </summary>
        private void AplicarContagem(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, Tabelas.MaterialKardexCusto movimentoPendente, bool recalculaCustoContagem)
        {
            decimal custo = movimentoPendente.ValorCustoFinal ?? decimal.Zero;
            bool entrada = movimentoPendente.NumeroEntrada > decimal.Zero;
            bool deveAtualizarCusto = (movimentoPendente.NumeroSaida > decimal.Zero) ? !recalculaCustoContagem : recalculaCustoContagem;

            if (deveAtualizarCusto && movimentoPendente.ValorCustoMedio > decimal.Zero)
            {
                ultimoMovimento.ValorCusto = movimentoPendente.ValorCustoMedio;
                ultimoMovimento.ValorUltimaCompra = movimentoPendente.ValorCustoMedio;
            }

            if (custo > decimal.Zero)
                ultimoMovimento.ValorCustoFinalMedio = custo;

            if (entrada)
            {
                if (ultimoMovimento.ValorCusto > decimal.Zero)
                    ultimoMovimento.ValorEstoque = ultimoMovimento.NumeroSaldo * ultimoMovimento.ValorCusto;

                // If the new balance is smaller than the entry, the balance was negative before.
                // For example, a balance of -2 plus an entry of 5 gives 3, so the value is reset
                // to 3 × final average cost instead of being added to.
                ultimoMovimento.ValorEstoqueFinalMedio = (ultimoMovimento.NumeroSaldo >= movimentoPendente.NumeroEntrada) ? ultimoMovimento.ValorEstoqueFinalMedio + (movimentoPendente.NumeroEntrada * ultimoMovimento.ValorCustoFinalMedio) : ultimoMovimento.NumeroSaldo * ultimoMovimento.ValorCustoFinalMedio;
                return;
            }

            // Outflow count: the main value drops at the current cost only when the setting is on.
            // The final average value drops in every case.
            if (recalculaCustoContagem)
                ultimoMovimento.ValorEstoque -= movimentoPendente.NumeroSaida * ultimoMovimento.ValorCusto;

            AbaterValorEstoqueFinalMedio(ultimoMovimento, movimentoPendente.NumeroSaida);
        }

        /// <summary>
        /// Entries that do not move stock change no values. With BoolCustoMedio set, the row's
        /// operation and final costs become the prices of this entry.
        /// </summary>
        private void AplicarEntrada(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, Tabelas.MaterialKardexCusto movimentoPendente)
        {
            if (!movimentoPendente.BoolEstoque)
                return;

            bool deveUsarVlCustoMedio = movimentoPendente.BoolCustoMedio;
            if (deveUsarVlCustoMedio)
            {
                ultimoMovimento.ValorCustoOperacao = movimentoPendente.ValorCustoOperacao ?? decimal.Zero;
                ultimoMovimento.ValorCustoFinal = movimentoPendente.ValorCustoFinal ?? decimal.Zero;
            }

            // Origin 99 sets the balance to the entry quantity, so both values are rebuilt from
            // that quantity alone instead of being added to.
            if (deveUsarVlCustoMedio && ultimoMovimento.CodigoOrigem == 99)
            {
                ultimoMovimento.ValorEstoque = movimentoPendente.NumeroEntrada * ultimoMovimento.ValorCusto;
                ultimoMovimento.ValorEstoqueFinalMedio = movimentoPendente.NumeroEntrada * ultimoMovimento.ValorCustoFinalMedio;
                return;
            }

            // Example: balance 10 worth 50, then an entry of 10 at operation cost 7 with
            // BoolCustoMedio set. The balance is now 20 and the value 50 + 70 = 120, so
            // normalization gives a cost of 6.
            if (ultimoMovimento.NumeroSaldo >= movimentoPendente.NumeroEntrada)
            {
                decimal custoParaVlEstoque = deveUsarVlCustoMedio ? ultimoMovimento.ValorCustoOperacao : ultimoMovimento.ValorCusto;
                decimal custoParaVlCustoFinalEstoqueOperacional = deveUsarVlCustoMedio ? ultimoMovimento.ValorCustoFinal : ultimoMovimento.ValorCustoFinalMedio;

                ultimoMovimento.ValorEstoque += (movimentoPendente.NumeroEntrada * custoParaVlEstoque);
                ultimoMovimento.ValorEstoqueFinalMedio += (movimentoPendente.NumeroEntrada * custoParaVlCustoFinalEstoqueOperacional);
            }
            else
            {
                ultimoMovimento.ValorEstoque = ultimoMovimento.NumeroSaldo * ultimoMovimento.ValorCusto;
                ultimoMovimento.ValorEstoqueFinalMedio = ultimoMovimento.NumeroSaldo * ultimoMovimento.ValorCustoFinalMedio;
            }
        }

        /// <summary>
        /// The outflow is valued at the current average cost. For example, 4 units at a cost of 6
        /// reduce the value by 24.
        /// </summary>
        private void AplicarSaida(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, Tabelas.MaterialKardexCusto movimentoPendente)
        {
            if (!movimentoPendente.BoolEstoque)
                return;

            ultimoMovimento.ValorEstoque -= movimentoPendente.NumeroSaida * ultimoMovimento.ValorCusto;
            AbaterValorEstoqueFinalMedio(ultimoMovimento, movimentoPendente.NumeroSaida);
        }

        /// <summary>
        /// The balance changes before the branch runs, so every handler sees the balance after this
        /// movement. Origin 99 replaces the balance, and other origins add entry minus outflow.
        /// Rows without the stock flag leave the balance alone.
        /// </summary>
        private void AplicarValorMovimento(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, Tabelas.MaterialKardexCusto movimentoPendente, bool recalculaCustoContagem)
        {
            ultimoMovimento.CodigoOrigem = movimentoPendente.CodigoOrigem;
            ultimoMovimento.NumeroEntradaAtual = movimentoPendente.NumeroEntrada;
            ultimoMovimento.NumeroSaidaAtual = movimentoPendente.NumeroSaida;

            if (movimentoPendente.BoolEstoque)
                ultimoMovimento.NumeroSaldo = (movimentoPendente.CodigoOrigem == 99) ? movimentoPendente.NumeroEntrada : ultimoMovimento.NumeroSaldo + (movimentoPendente.NumeroEntrada - movimentoPendente.NumeroSaida);

            // Origins 1 to 5, 50 and 99 are entries, 100 is a count, and any other origin is an
            // outflow.
            switch (movimentoPendente.CodigoOrigem)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 50:
                case 99:
                    AplicarEntrada(ultimoMovimento, movimentoPendente);
                    break;

                case 100:
                    AplicarContagem(ultimoMovimento, movimentoPendente, recalculaCustoContagem);
                    break;

                default:
                    AplicarSaida(ultimoMovimento, movimentoPendente);
                    break;
            }
        }

        /// <summary>
        /// When value or balance is zero or negative, the cost falls back to the last purchase and
        /// both values are zeroed. Otherwise the cost is value / balance rounded to 5 places. A
        /// count with the setting off keeps the cost set by AplicarContagem. The final average cost
        /// is not rounded.
        /// </summary>
        private void NormalizarValorMovimento(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, bool recalculaCustoContagem)
        {
            if (ultimoMovimento.ValorEstoque <= decimal.Zero || ultimoMovimento.NumeroSaldo <= decimal.Zero)
            {
                ultimoMovimento.ValorCusto = ultimoMovimento.ValorUltimaCompra;
                ultimoMovimento.ValorEstoque = decimal.Zero;
                ultimoMovimento.ValorEstoqueFinalMedio = decimal.Zero;
            }
            else
            {
                if (ultimoMovimento.CodigoOrigem != 100 || recalculaCustoContagem)
                    ultimoMovimento.ValorCusto = ArredondarCincoDecimais(ultimoMovimento.ValorEstoque / ultimoMovimento.NumeroSaldo);

                ultimoMovimento.ValorCustoFinalMedio = ultimoMovimento.ValorEstoqueFinalMedio / ultimoMovimento.NumeroSaldo;
                ultimoMovimento.ValorUltimaCompra = ultimoMovimento.ValorCusto;
            }
        }

        /// <summary>
        /// A null CodigoContador marks a row that has not been numbered yet. Sorting by entry and
        /// item sets the order of rows inside each key group.
        /// </summary>
        private static async Task<List<Tabelas.MaterialKardexCusto>> BuscarTodosPendentesPorMaterialAsync(
            IBancoContexto repositorio, long cdEmpresa, long cdFilial, long cdMaterial)
        {
            return await repositorio
                .BuscarTodosRegistros<Tabelas.MaterialKardexCusto>(x =>
                    x.CodigoContador == null &&
                    x.CodigoEmpresa == cdEmpresa &&
                    x.CodigoFilial == cdFilial &&
                    x.CodigoMaterial == cdMaterial)
                .OrderBy(x => x.CodigoLancamento)
                .ThenBy(x => x.CodigoItem)
                .ToListAsync();
        }

        /// <summary>
        /// The highest counter identifies the most recent processed row, whose balance and costs
        /// seed the calculation.
        /// </summary>
        private static async Task<UltimoMovimentoProcessadoKardexCusto> BuscarUltimoMovimentoProcessadoAsync(IBancoContexto repositorio, long cdEmpresa, long cdFilial, long cdMaterial)
        {
            Tabelas.MaterialKardexCusto ultimoKardex = await repositorio
                .BuscarTodosRegistros<Tabelas.MaterialKardexCusto>(x =>
                    x.CodigoEmpresa == cdEmpresa &&
                    x.CodigoFilial == cdFilial &&
                    x.CodigoMaterial == cdMaterial &&
                    x.CodigoContador != null)
                .OrderByDescending(x => x.CodigoContador)
                .FirstOrDefaultAsync();

            if (null == ultimoKardex)
                return new UltimoMovimentoProcessadoKardexCusto();

            return MapearUltimoMovimentoProcessado(ultimoKardex);
        }

        /// <summary>
        /// Each row is updated on its own connection, with at most GrauParalelismoEscrita at once.
        /// The counter and timestamp are shared across tasks, so they change only under the lock,
        /// and only when a progress sink exists.
        /// </summary>
        private static async Task GravarMovimentosEmParaleloAsync(IBancoContexto fabrica, List<Tabelas.MaterialKardexCusto> movimentos, long cdFilial, long cdMaterial, IProgress<DadosProgressoRecalculo> progresso)
        {
            if (movimentos.Count == 0)
                return;

            int total = movimentos.Count;
            int escritos = 0;
            int escritosNoUltimoReport = 0;
            var ultimoReport = DateTime.UtcNow;
            object sincronizacao = new object();
            SemaphoreSlim semaforo = new SemaphoreSlim(GrauParalelismoEscrita, GrauParalelismoEscrita);

            await Task.WhenAll(
                movimentos.Select(async movimento =>
                {
                    await semaforo.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        using (IBancoContexto conexao = fabrica.ObterNovaConexao())
                            await conexao.AtualizarAsync(movimento).ConfigureAwait(false);

                        if (null != progresso)
                            lock (sincronizacao)
                            {
                                escritos++;
                                var agora = DateTime.UtcNow;
                                if ((agora - ultimoReport) >= IntervaloReportProgresso)
                                {
                                    int itensProcessadosDesdeUltimoReport = escritos - escritosNoUltimoReport;
                                    progresso.Report(new DadosProgressoRecalculo
                                    {
                                        Produto = $"[Custo] Filial {cdFilial} / Material {cdMaterial} — gravando",
                                        ItensProcessados = itensProcessadosDesdeUltimoReport
                                    });
                                    ultimoReport = agora;
                                    escritosNoUltimoReport = escritos;
                                }
                            }
                    }
                    finally
                    {
                        semaforo.Release();
                    }
                })
            ).ConfigureAwait(false);
        }

        /// <summary>
        /// Values are rebuilt from balance × cost instead of being read from the stored value. For
        /// example, a balance of 4 at 2.5 gives 10. NumeroAnterior starts equal to the balance, so
        /// the first pending row records it as its previous balance.
        /// </summary>
        private static UltimoMovimentoProcessadoKardexCusto MapearUltimoMovimentoProcessado(Tabelas.MaterialKardexCusto ultimoKardex)
        {
            decimal saldo = ultimoKardex.NumeroSaldo;
            decimal custoMedioAtual = ultimoKardex.ValorCustoMedio;
            decimal custoFinalMedio = ultimoKardex.ValorCustoFinalMedio ?? decimal.Zero;

            return new UltimoMovimentoProcessadoKardexCusto
            {
                Contador = ultimoKardex.CodigoContador ?? 0,
                NumeroAnterior = saldo,
                NumeroSaldo = saldo,
                ValorCusto = custoMedioAtual,
                ValorCustoFinalMedio = custoFinalMedio,
                ValorUltimaCompra = custoMedioAtual,
                ValorEstoque = saldo * custoMedioAtual,
                ValorEstoqueFinalMedio = saldo * custoFinalMedio
            };
        }

        /// <summary>
        /// An origin-99 row records the replaced previous balance as its outflow, since its entry
        /// sets the balance outright. The counter is the base counter plus the row's 1-based
        /// position within its key.
        /// </summary>
        private static void PrepararMovimento(UltimoMovimentoProcessadoKardexCusto ultimoMovimento, Tabelas.MaterialKardexCusto movimentoPendente, int posicao)
        {
            decimal saida = (ultimoMovimento.CodigoOrigem == 99) ? ultimoMovimento.NumeroAnterior : ultimoMovimento.NumeroSaidaAtual;

            movimentoPendente.CodigoContador = ultimoMovimento.Contador + posicao;
            movimentoPendente.NumeroAnterior = ultimoMovimento.NumeroAnterior;
            movimentoPendente.NumeroSaida = saida;
            movimentoPendente.NumeroSaldo = ultimoMovimento.NumeroSaldo;
            movimentoPendente.ValorCustoMedio = ultimoMovimento.ValorCusto;
            movimentoPendente.ValorCustoFinalMedio = ultimoMovimento.ValorCustoFinalMedio;
            movimentoPendente.ValorEstoque = CalcularValorEstoqueComTruncate(ultimoMovimento.NumeroSaldo, ultimoMovimento.ValorCusto);
        }

        /// <summary>
        /// Only numbered rows with both flags set and an entry or count origin can set the stock
        /// cost, so outflows and origin 99 never do. If no such row exists, the stock row is left
        /// unchanged.
        /// </summary>
        private static async Task AtualizarCustoEstoqueAsync(IBancoContexto fabrica, long cdEmpresa, long cdFilial, long cdMaterial)
        {
            int[] origens = { 1, 2, 3, 4, 5, 50, 100 };

            using (IBancoContexto conn = fabrica.ObterNovaConexao())
            {
                Tabelas.MaterialKardexCusto ultimoKardex = await conn
                    .BuscarTodosRegistros<Tabelas.MaterialKardexCusto>(x =>
                        x.CodigoEmpresa == cdEmpresa &&
                        x.CodigoFilial == cdFilial &&
                        x.CodigoMaterial == cdMaterial &&
                        x.CodigoContador != null &&
                        x.BoolCustoMedio &&
                        x.BoolEstoque &&
                        origens.Contains(x.CodigoOrigem))
                    .OrderByDescending(x => x.CodigoContador)
                    .FirstOrDefaultAsync();

                if (null == ultimoKardex)
                    return;

                // The update clears BoolCalccusto and stamps the local time. The last purchase
                // value comes from the row's operation cost, not its average cost.
                await conn.BuscarTodosRegistros<Tabelas.Estoque.MaterialEstoque>(x =>
                        x.CodigoEmpresa == cdEmpresa &&
                        x.CodigoFilial == cdFilial &&
                        x.CodigoMaterial == cdMaterial)
                        .Set(x => x.ValorCustoMedio, ultimoKardex.ValorCustoMedio)
                        .Set(x => x.ValorCustoFinalMedio, ultimoKardex.ValorCustoFinalMedio.GetValueOrDefault())
                        .Set(x => x.DataUltimaCompra, ultimoKardex.DataLancamento)
                        .Set(x => x.ValorUltimaCompra, ultimoKardex.ValorCustoOperacao.GetValueOrDefault())
                        .Set(x => x.ValorCustoFinal, ultimoKardex.ValorCustoFinal.GetValueOrDefault())
                        .Set(x => x.BoolCalccusto, false)
                        .Set(x => x.DataAtualizacao, DateTime.Now)
                    .UpdateAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Reads the setting from the configuration table without a filter and uses the first
        /// value, or false when the table is empty.
        /// </summary>
        private async Task<bool> ObterIsRecalcularCustoContagemAsync()
        {
            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                var results = await conn.BuscarProjecaoAsync<Tabelas.ConfiguracoesPadraoSistema, bool>(null, x => x.IsRecalcularCustoContagem).ConfigureAwait(false);
                return results.FirstOrDefault();
            }
        }

        /// <summary>
        /// Running state for one company/branch/material sequence. One instance is created per
        /// subgroup and is used by only one task. ValorEstoque follows the average cost, and
        /// ValorEstoqueFinalMedio follows the final average cost.
        /// </summary>
        internal class UltimoMovimentoProcessadoKardexCusto
        {
            public int CodigoOrigem { get; set; }
            /// <summary>
            /// The last counter assigned. New rows continue numbering from here.
            /// </summary>
            public int Contador { get; set; }
            /// <summary>
            /// The balance before the movement being prepared. It is moved forward only after each
            /// row is prepared.
            /// </summary>
            public decimal NumeroAnterior { get; set; }
            public decimal NumeroEntradaAtual { get; set; }
            public decimal NumeroSaidaAtual { get; set; }
            public decimal NumeroSaldo { get; set; }
            public decimal ValorCusto { get; set; }
            public decimal ValorCustoFinal { get; set; }
            public decimal ValorCustoFinalMedio { get; set; }
            public decimal ValorCustoOperacao { get; set; }
            public decimal ValorEstoque { get; set; }
            public decimal ValorEstoqueFinalMedio { get; set; }
            public decimal ValorUltimaCompra { get; set; }
        }
    }
}
