/*
 * Recalculates the running stock ledger and the final stock balance for every material in a
 * prepared queue. Queue items are grouped by material, and up to eight material groups run at
 * once, each on its own new connection. Each material is split further by company and branch. Each
 * of those subgroups loads its last numbered ledger row and its unnumbered pending rows, matches
 * them to queue items, and chains counter and balance forward in memory. It then writes the ledger
 * rows one at a time and updates the stock row. Progress is reported per material, per second of
 * matching and per second of writing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class ServerAppRecalculoEstoqueKardexEstoqueServico : AbstractServico, IServerAppRecalculoEstoqueKardexEstoqueServico, IAutoInjecao
    {
        // =================================================================
        // RecalculoEstoque — paralelismo por material.
        //
        // Materiais são independentes entre si (cada um lê e escreve linhas disjuntas de
        // material_kardex_estoque + o seu material_estoque), então podemos processar N
        // materiais em paralelo, cada um com seu próprio contexto de dados.
        // =================================================================

        /// <summary>
        /// Grau de paralelismo: número de materiais processados simultaneamente.
        /// </summary>
        private const int GrauParalelismo = 8;

        /// <summary>
        /// Shared context from injection, used here only as the source of new per-material
        /// connections; it is never queried directly.
        /// </summary>
        private readonly IBancoContexto _repositorio;

        public ServerAppRecalculoEstoqueKardexEstoqueServico(IBancoContexto bancoContexto) => _repositorio = bancoContexto;

        /// <summary>
        /// Atualiza o Kardex e o estoque dos materiais a partir da fila pré-materializada
        /// (<paramref name="filaProcessamento"/>). Agrupa por material e processa com
        /// paralelismo limitado, cada grupo num contexto de BD independente.
        /// </summary>
        public async Task<ServicoResposta> AtualizarKardexEstoqueAsync(
            List<MaterialEstoqueFila> filaProcessamento,
            IProgress<DadosProgressoRecalculo>? progresso = null)
        {
            // Grouping by material alone keeps every company and branch of one material in the
            // same task, so no two parallel tasks touch the same ledger or stock rows.
            var grupos = filaProcessamento.GroupBy(item => item.CodigoMaterial).ToList();
            var totalGrupos = grupos.Count;
            var totalMovimentos = filaProcessamento.Count;
            progresso?.Report(new DadosProgressoRecalculo
            {
                Processo = "Kardex de estoque",
                Mensagem = $"Iniciando: {totalMovimentos:N0} movimentos em {totalGrupos:N0} materiais...",
                TotalItens = totalMovimentos,
                ItensProcessados = 0,
            });

            var processados = 0;
            // Initial and maximum counts are equal, so at most GrauParalelismo group lambdas are
            // past WaitAsync at any moment; the others wait without blocking threads.
            var semaforo = new SemaphoreSlim(GrauParalelismo, GrauParalelismo);
            var sync = new object();

            // All group tasks are created at once and throttled by the semaphore; if one group
            // throws, WhenAll still waits for the rest and then rethrows.
            await Task.WhenAll(grupos.Select(async grupo =>
            {
                // The wait sits outside the try so that Release in finally only runs for a slot
                // that was actually acquired.
                await semaforo.WaitAsync().ConfigureAwait(false);
                try
                {
                    // Cada grupo de material usa seu próprio IBancoContexto.
                    using (var repositorioLocal = _repositorio.ObterNovaConexao())
                    {
                        await ProcessarGrupoAsync(repositorioLocal, grupo.Key, grupo, progresso).ConfigureAwait(false);
                    }

                    // Completion callbacks run on different threads, so the shared counter is
                    // changed and reported under the lock; this keeps each reported count unique
                    // and in order.
                    lock (sync)
                    {
                        processados++;
                        ReportarProgressoLote(progresso, processados, totalGrupos);
                    }
                }
                finally
                {
                    semaforo.Release();
                }
            })).ConfigureAwait(false);

            // ItensProcessados is zero here because the per-second reports already sent their
            // increments.
            progresso?.Report(new DadosProgressoRecalculo { Mensagem = $"Kardex de estoque concluído: {totalGrupos:N0} materiais, {totalMovimentos:N0} movimentos atualizados", Produto = string.Empty, ItensProcessados = 0 });
            return Response();
        }

        /// <summary>Escrita pré-computada por movimento do kardex.</summary>
        internal readonly struct EscritaKardexEstoque
        {
            /// <summary>
            /// Ledger row whose key columns identify the row to update; only its CodigoId is used
            /// when writing.
            /// </summary>
            public readonly MaterialKardexEstoque Movimento;
            /// <summary>
            /// Sequence number to store in CodigoContador, continuing from the highest existing
            /// counter.
            /// </summary>
            public readonly int NovoContador;
            public readonly decimal NumeroAnterior;
            public readonly decimal NumeroSaida;
            public readonly decimal NumeroSaldo;

            public EscritaKardexEstoque(
                MaterialKardexEstoque movimento,
                int novoContador,
                decimal numeroAnterior,
                decimal numeroSaida,
                decimal numeroSaldo)
            {
                Movimento = movimento;
                NovoContador = novoContador;
                NumeroAnterior = numeroAnterior;
                NumeroSaida = numeroSaida;
                NumeroSaldo = numeroSaldo;
            }
        }

        /// <summary>
        /// Chains the movements of one queue item onto the running state and returns their writes.
        /// The caller must add the list length to ultimoMovimento.Contador afterward, because only
        /// the balance fields are advanced in here. Example: Contador 10 with three movements gives
        /// counters 11, 12 and 13; the caller then sets Contador to 13.
        /// </summary>
        private static List<EscritaKardexEstoque> PrepararMovimentosPendentes(
            UltimoMovimentoProcessadoKardexEstoque ultimoMovimento,
            List<MaterialKardexEstoque> movimentosPendentes)
        {
            var escritas = new List<EscritaKardexEstoque>(movimentosPendentes.Count);
            var contadorRelativo = 1;

            foreach (var movimentoPendente in movimentosPendentes)
            {
                // Must run before the write is built, because the stored balance and the origin
                // test below read the state after this movement.
                AplicarMovimento(ultimoMovimento, movimentoPendente);

                // For origin code 99 the exit column is overwritten with the previous balance.
                // Example: previous balance 5 and an origin-99 entry of 8 store balance 8,
                // previous 5 and exit 5.
                var numeroSaidaGravado = ultimoMovimento.CodigoOrigem == 99
                    ? ultimoMovimento.NumeroAnterior
                    : movimentoPendente.NumeroSaida;

                escritas.Add(new EscritaKardexEstoque(
                    movimentoPendente,
                    ultimoMovimento.Contador + contadorRelativo,
                    ultimoMovimento.NumeroAnterior,
                    numeroSaidaGravado,
                    ultimoMovimento.NumeroSaldo));

                // Makes this movement's balance the previous balance of the next one, in this item
                // and in any later item.
                ultimoMovimento.NumeroAnterior = ultimoMovimento.NumeroSaldo;
                contadorRelativo++;
            }

            return escritas;
        }

        /// <summary>
        /// Runs company/branch subgroups one after another on the same connection, so only the
        /// material level is parallel.
        /// </summary>
        private static async Task ProcessarGrupoAsync(IBancoContexto repositorio, int cdMaterial, IEnumerable<MaterialEstoqueFila> itens, IProgress<DadosProgressoRecalculo>? progresso)
        {
            var grupos = itens.GroupBy(i => (i.CodigoEmpresa, i.CodigoFilial)).ToList();

            foreach (var grupo in grupos)
            {
                await ProcessarSubGrupoAsync(repositorio, grupo.Key.CodigoEmpresa, grupo.Key.CodigoFilial, cdMaterial, grupo, progresso).ConfigureAwait(false);
            }
        }

        private static async Task ProcessarSubGrupoAsync(IBancoContexto repositorio, int cdEmpresa, int cdFilial, int cdMaterial, IEnumerable<MaterialEstoqueFila> itens, IProgress<DadosProgressoRecalculo>? progresso)
        {
            // Messages that set only Produto update the label and carry a zero item count.
            progresso?.Report(new DadosProgressoRecalculo { Produto = $"[Estoque] Filial {cdFilial} / Material {cdMaterial} — buscando pendentes" });

            // Busca de uma vez todos os pendentes do sub-grupo antes do loop da fila,
            // evitando uma consulta por item.
            var ultimoMovimento = await BuscarUltimoMovimentoProcessadoAsync(repositorio, cdEmpresa, cdFilial, cdMaterial).ConfigureAwait(false);
            // Only rows with no counter yet are pending; rows already numbered are left as they
            // are and serve only as the starting point.
            var todosPendentesDoSubGrupo = await BuscarTodosPendentesPorMaterialAsync(repositorio, cdEmpresa, cdFilial, cdMaterial).ConfigureAwait(false);

            // Pré-filtro em memória: (Codigo, Lancamento, Item) → movimentos pendentes ordenados.
            var pendentesPorKey = todosPendentesDoSubGrupo
                .GroupBy(m => (m.CodigoOrigem, m.CodigoLancamento, m.CodigoItem))
                .ToDictionary(g => g.Key, g => g.ToList());

            // Avoids copying when the grouping already supplies a list; the queue is walked only
            // once either way.
            var itensList = itens as IList<MaterialEstoqueFila> ?? itens.ToList();

            var processados = 0;
            var descartados = 0;
            var ultimoReport = DateTime.UtcNow;
            // Stays at MinValue when no queue item matches, and that value is then hashed into the
            // stock row.
            var dtMovimento = DateTime.MinValue;

            var escritas = new List<EscritaKardexEstoque>(todosPendentesDoSubGrupo.Count);

            foreach (var item in itensList)
            {
                // The queue's CodigoIdItemLancamento is matched against the ledger's CodigoItem.
                var key = (item.CodigoOrigem, item.CodigoLancamento, item.CodigoIdItemLancamento);

                // Queue items with no pending ledger rows are skipped and do not count as
                // processed.
                if (!pendentesPorKey.TryGetValue(key, out var movimentosPendentes))
                {
                    continue;
                }

                // Removing the key means a repeated queue item is applied only once. Pending rows
                // that no queue item names are never written.
                pendentesPorKey.Remove(key);

                if (item.DataMovkardex > dtMovimento)
                {
                    dtMovimento = item.DataMovkardex;
                }

                // Queue order, not date order, sets the counter sequence; within one key the
                // query's ordering by lancamento and item applies.
                escritas.AddRange(PrepararMovimentosPendentes(ultimoMovimento, movimentosPendentes));
                ultimoMovimento.Contador += movimentosPendentes.Count;

                processados++;

                // Reporta progresso a cada 1s enquanto o grupo durar.
                var agora = DateTime.UtcNow;
                if (progresso != null && (agora - ultimoReport) >= IntervaloReportProgresso)
                {
                    // descartados holds the count already sent, so each report carries only the
                    // items matched since the last report. Example: 40 sent and 95 processed now
                    // sends 55.
                    var incremento = processados - descartados;
                    progresso.Report(new DadosProgressoRecalculo
                    {
                        ItensProcessados = incremento,
                    });
                    ultimoReport = agora;
                    descartados = processados;
                }
            }

            progresso?.Report(new DadosProgressoRecalculo { Produto = $"[Estoque] Filial {cdFilial} / Material {cdMaterial} — gravando {escritas.Count:N0} movimentos" });

            // Writes are applied only after all matching ends, so a failure while matching leaves
            // the ledger untouched.
            await GravarEscritasAsync(repositorio, escritas, cdFilial, cdMaterial, progresso).ConfigureAwait(false);
            // Runs even when nothing was written, storing the last numbered balance, or zero if
            // the material has no numbered rows.
            await AtualizarEstoqueAsync(repositorio, cdEmpresa, cdFilial, cdMaterial, ultimoMovimento.NumeroSaldo, dtMovimento).ConfigureAwait(false);
        }

        /// <summary>
        /// Mutable running state shared by one subgroup's loop: counter, previous and current
        /// balance, and origin of the last applied movement.
        /// </summary>
        internal class UltimoMovimentoProcessadoKardexEstoque
        {
            public int CodigoOrigem
            {
                get; set;
            }

            public int Contador
            {
                get; set;
            }

            public decimal NumeroAnterior
            {
                get; set;
            }

            public decimal NumeroSaldo
            {
                get; set;
            }
        }

        /// <summary>
        /// Non-stock movements update only the origin and leave the balance as it is. Stock
        /// movements either replace it or accumulate into it. Example: balance 5, entry 3, exit 1
        /// gives 7.
        /// </summary>
        private static void AplicarMovimento(UltimoMovimentoProcessadoKardexEstoque ultimoMovimento, MaterialKardexEstoque movimentoPendente)
        {
            ultimoMovimento.CodigoOrigem = movimentoPendente.CodigoOrigem;

            if (!movimentoPendente.IsEstoque)
            {
                return;
            }

            // Origin code 99 sets the balance to the entry value and ignores the earlier balance
            // and the exit.
            ultimoMovimento.NumeroSaldo = movimentoPendente.CodigoOrigem == 99
                ? movimentoPendente.NumeroEntrada
                : ultimoMovimento.NumeroSaldo + (movimentoPendente.NumeroEntrada - movimentoPendente.NumeroSaida);
        }

        /// <summary>
        /// Missing stock rows are skipped silently. Otherwise the new balance is stored, the
        /// recalculation flag is cleared, and the hashes are refreshed.
        /// </summary>
        private static async Task AtualizarEstoqueAsync(
            IBancoContexto repositorio,
            long cdEmpresa, long cdFilial, long cdMaterial,
            decimal numeroSaldo, DateTime dtMovimento)
        {
            var materialEstoque = await repositorio.BuscarUmRegistroAsync<MaterialEstoque>(x => x.CodigoEmpresa == cdEmpresa && x.CodigoFilial == cdFilial && x.CodigoMaterial == cdMaterial).ConfigureAwait(false);

            if (materialEstoque == null)
            {
                return;
            }

            // Fixed two decimals with the invariant culture, so 7.5 hashes as the text 7.50
            // regardless of machine locale.
            var estoqueFormatado = numeroSaldo.ToString("F2", CultureInfo.InvariantCulture);

            materialEstoque.NumeroEstoqueDisponivel = numeroSaldo;
            materialEstoque.BoolCalcestoque = false;
            materialEstoque.DataAtualizacao = DateTime.Now;

            materialEstoque.DescricaoMd5Estoque = ComputarMd5(estoqueFormatado);
            materialEstoque.DescricaoMd5CodigoMaterial = ComputarMd5(cdMaterial.ToString());
            // Round-trip format hashes the full date and time, ticks included.
            materialEstoque.DescricaoMd5DataMovkardex = ComputarMd5(dtMovimento.ToString("o", CultureInfo.InvariantCulture));

            await repositorio.AtualizarAsync(materialEstoque).ConfigureAwait(false);
        }

        private static async Task<List<MaterialKardexEstoque>> BuscarTodosPendentesPorMaterialAsync(
            IBancoContexto repositorio,
            long cdEmpresa, long cdFilial, long cdMaterial)
        {
            // Same company, branch and material filter as the last-processed query, but restricted
            // to rows with no counter yet.
            return await repositorio.BuscarTodosRegistros<MaterialKardexEstoque>(x =>
                    x.CodigoContador == null &&
                    x.CodigoEmpresa == cdEmpresa &&
                    x.CodigoFilial == cdFilial &&
                    x.CodigoMaterial == cdMaterial)
                .OrderBy(x => x.CodigoLancamento)
                .ThenBy(x => x.CodigoItem)
                .ToListAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Rows with the highest counter give the starting point. With none, counter and both
        /// balances start at zero.
        /// </summary>
        private static async Task<UltimoMovimentoProcessadoKardexEstoque> BuscarUltimoMovimentoProcessadoAsync(
            IBancoContexto repositorio,
            long cdEmpresa, long cdFilial, long cdMaterial)
        {
            var ultimo = await repositorio.BuscarTodosRegistros<MaterialKardexEstoque>(x =>
                    x.CodigoEmpresa == cdEmpresa &&
                    x.CodigoFilial == cdFilial &&
                    x.CodigoMaterial == cdMaterial &&
                    x.CodigoContador != null)
                .OrderByDescending(x => x.CodigoContador)
                .FirstOrDefaultAsync().ConfigureAwait(false);

            // Both balances start from the stored balance, so the first pending movement records
            // it as its previous value.
            return ultimo == null
                ? new UltimoMovimentoProcessadoKardexEstoque()
                : new UltimoMovimentoProcessadoKardexEstoque
                {
                    Contador = ultimo.CodigoContador ?? 0,
                    NumeroAnterior = ultimo.NumeroSaldo,
                    NumeroSaldo = ultimo.NumeroSaldo,
                };
        }

        /// <summary>
        /// Sends one UPDATE per write, keyed by CodigoId, through the connection it is given. Rows
        /// written before a failure stay written.
        /// </summary>
        private static async Task GravarEscritasAsync(
            IBancoContexto repositorio,
            List<EscritaKardexEstoque> escritas,
            long cdFilial, long cdMaterial,
            IProgress<DadosProgressoRecalculo>? progresso)
        {
            if (escritas.Count == 0)
            {
                return;
            }

            var escritos = 0;
            var escritosNoUltimoReport = 0;
            var ultimoReport = DateTime.UtcNow;

            foreach (var escrita in escritas)
            {
                // UPDATE por PK (CodigoId).
                var ctx = repositorio;
                // Builds the update straight from the filtered query, so nothing is loaded before
                // the four columns are set.
                await ctx.BuscarTodosRegistros<MaterialKardexEstoque>(x => x.CodigoId == escrita.Movimento.CodigoId)
                    .Set(x => x.CodigoContador, escrita.NovoContador)
                    .Set(x => x.NumeroAnterior, escrita.NumeroAnterior)
                    .Set(x => x.NumeroSaida, escrita.NumeroSaida)
                    .Set(x => x.NumeroSaldo, escrita.NumeroSaldo)
                    .UpdateAsync().ConfigureAwait(false);
                escritos++;

                if (progresso != null)
                {
                    var agora = DateTime.UtcNow;
                    if ((agora - ultimoReport) >= IntervaloReportProgresso)
                    {
                        var incremento = escritos - escritosNoUltimoReport;
                        progresso.Report(new DadosProgressoRecalculo
                        {
                            Produto = $"[Estoque] Filial {cdFilial} / Material {cdMaterial} — gravando",
                            ItensProcessados = incremento,
                        });
                        ultimoReport = agora;
                        escritosNoUltimoReport = escritos;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the UTF-8 MD5 digest as 32 lowercase hex characters with the separators removed;
        /// null is hashed as empty text.
        /// </summary>
        private static string ComputarMd5(string texto)
        {
            using var md5 = MD5.Create();
            var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(texto ?? string.Empty));
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }

        /// <summary>
        /// Only called after a group finishes, so totalGrupos is at least one here. Example: 3 of 8
        /// gives 37, since the cast truncates.
        /// </summary>
        private static void ReportarProgressoLote(IProgress<DadosProgressoRecalculo>? progresso, int processados, int totalGrupos)
        {
            if (progresso == null)
            {
                return;
            }

            var percentual = (int)(((double)processados / totalGrupos) * 100);
            progresso.Report(new DadosProgressoRecalculo { Mensagem = $"Kardex de estoque: {percentual}% — {processados:N0} de {totalGrupos:N0} materiais concluídos" });
        }

        /// <summary>
        /// Shared throttle for the per-second reports in the matching loop and the writing loop.
        /// </summary>
        private static readonly TimeSpan IntervaloReportProgresso = TimeSpan.FromSeconds(1);
    }
}
