/*
 * Rebuilds the lot-level stock kardex for a recalculation request. A general recalculation
 * truncates TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES and stops there. Otherwise the entry method first
 * copies missing (lot, material) pairs from that kardex into TBL_MATERIAIS_ESTOQUE_LOTES. Only
 * when the filters call for a full or stock recalculation does it then delete the matching kardex
 * lot rows. The delete runs per branch: each branch gets its own connection and deletes in batches
 * with deadlock retries, with at most three branches at once. A row count taken first feeds
 * progress messages built from a running total shared by the concurrent branch tasks.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Builders;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class EmpresarialRecalculoEstoqueDeLoteServico
        : AbstractServico, IEmpresarialRecalculoEstoqueDeLoteServico, IAutoInjecao
    {
        private readonly IBancoContexto _repositorio;
        /// <summary>
        /// Counts total attempts, not extra retries: with 5, a deadlocked statement runs at most
        /// five times before the SqlException reaches the caller.
        /// </summary>
        private const int MaxTentativasDeadlock = 5;
        /// <summary>
        /// Serves both as the TOP of each DELETE and as the batch loop's stop test, so a batch
        /// returning fewer rows than this ends a branch.
        /// </summary>
        private const int TamanhoLoteDelete = 10000;
        /// <summary>
        /// Applies to the dedicated connection each branch deletion opens, not to commands sent
        /// through _repositorio itself.
        /// </summary>
        private const int TimeoutComandoSqlEmSegundos = 300;

        public EmpresarialRecalculoEstoqueDeLoteServico( IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        public async Task<ServicoResposta> ProcessarEstoquePorLoteAsync(
            FiltrosRecalcularEstoqueEnvioDto filtros,
            IProgress<string> progresso = null)
        {
            // The general path returns right after the truncate, so neither the lot insert nor the
            // per-branch delete runs.
            if (filtros.RecalculoGeral())
            {
                // Em recálculo geral, apaga todos os lotes do kardex.
                await _repositorio.ExecutarComandoAsync(
                    "TRUNCATE TABLE TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES").ConfigureAwait(false);

                progresso?.Report("Processando lotes: limpeza geral concluida");
                return Response();
            }

            // Adiciona o recorte silenciosamente, sem impacto para o usuário
            await InserirMateriaisEstoqueLoteAsync(filtros).ConfigureAwait(false);

            // When the filters don't ask for a full or stock recalculation, the lot pairs are
            // still inserted above but no kardex rows are removed.
            if (!filtros.RecalcularTudoOuEstoque())
            {
                return Response();
            }

            // Remove apenas os lotes do recorte.
            await DeletarKardexLotesPorFilialAsync(filtros, progresso).ConfigureAwait(false);
            return Response();
        }

        private async Task InserirMateriaisEstoqueLoteAsync(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // Monta o recorte em SQL puro: kardex filtrado menos o que já existe na tabela de lotes.
            var sql = new StringBuilder();
            // A null result means no material condition is appended; otherwise the fragment is
            // correlated to the kardex alias through K.CD_MATERIAL.
            var filtroExistsMaterial = FiltroMaterialSqlBuilder.MontarExistsMaterial(
                filtros,
                "K.CD_MATERIAL");

            sql.AppendLine("INSERT INTO TBL_MATERIAIS_ESTOQUE_LOTES (CD_LOTE, CD_MATERIAL)");
            sql.AppendLine("SELECT DISTINCT K.CD_LOTE, K.CD_MATERIAL");
            sql.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES K");
            // NOT EXISTS makes the insert repeatable by skipping pairs already stored, and
            // DISTINCT collapses many kardex rows of one lot and material into a single insert.
            sql.AppendLine("WHERE NOT EXISTS (");
            sql.AppendLine("    SELECT 1 FROM TBL_MATERIAIS_ESTOQUE_LOTES EX");
            sql.AppendLine("    WHERE EX.CD_LOTE = K.CD_LOTE AND EX.CD_MATERIAL = K.CD_MATERIAL");
            sql.AppendLine(")");

            if (filtroExistsMaterial != null)
            {
                sql.AppendLine("AND " + filtroExistsMaterial);
            }

            // An empty branch list adds no branch condition, so kardex rows of every branch are
            // considered.
            if (filtros.ListaCodigoFilial.Any())
            {
                sql.AppendLine("AND K.CD_FILIAL IN (" + string.Join(", ", filtros.ListaCodigoFilial) + ")");
            }

            if (filtros.DataInicio.HasValue)
            {
                sql.AppendLine(MontarFiltroDatas("K.DT_LANCAMENTO", filtros.DataInicio.Value, filtros.DataFim));
            }

            await _repositorio.ExecutarComandoAsync(sql.ToString()).ConfigureAwait(false);
        }

        private async Task<IReadOnlyList<int>> CarregarFiliaisAsync(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // Returns the requested branch codes as given, or every Filial code when none were
            // requested; the delete step does nothing if this comes back empty.
            if (filtros.ListaCodigoFilial.Any())
            {
                return filtros.ListaCodigoFilial.ToList();
            }

            return (await _repositorio.BuscarProjecaoAsync<Filial, int>(
               predicate: null, selector: f => f.Codigo).ConfigureAwait(false)).ToList();
        }

        private async Task DeletarKardexDaFilialAsync(
            int filial,
            FiltrosRecalcularEstoqueEnvioDto filtros,
            long totalEstimado,
            long[] totalRemovido,
            IProgress<string> progresso)
        {
            // A separate connection per branch lets up to three branches delete concurrently; it
            // is disposed when that branch finishes or throws.
            using (var conexao = _repositorio.ObterNovaConexao())
            {
                conexao.DefinirTimeout(TimeoutComandoSqlEmSegundos);

                // The statement is built once and rerun for each batch, since rows removed by one
                // DELETE TOP no longer match the next run.
                var sql = MontarSqlDeleteKardexLotes(filial, filtros);

                int linhasRemovidas;
                // Batches repeat while a full batch comes back; e.g. 23,500 matching rows take
                // three runs returning 10,000, 10,000 and 3,500, and the short third run ends the
                // loop.
                do
                {
                    linhasRemovidas = await ExecutarComRetryDeadlock(conexao, sql).ConfigureAwait(false);

                    if (linhasRemovidas > 0 && progresso != null)
                    {
                        // Interlocked.Add keeps the shared total correct while several branch
                        // tasks report at once; the total only grows when a progress sink was
                        // given. Example: branch A adds 10,000 and branch B 4,000 against an
                        // estimate of 56,000, giving 14,000 of 56,000 (25.0%).
                        var removido = System.Threading.Interlocked.Add(
                            ref totalRemovido[0],
                            linhasRemovidas);
                        // A zero estimate reports 0% instead of dividing by zero.
                        var percentual = totalEstimado > 0 ? removido * 100.0 / totalEstimado : 0;

                        progresso.Report(
                            $"Removendo lotes: {removido:N0} de {totalEstimado:N0} ({percentual:F1}%)");
                    }
                }
                while (linhasRemovidas >= TamanhoLoteDelete);
            }
        }


        private async Task DeletarKardexLotesPorFilialAsync(
            FiltrosRecalcularEstoqueEnvioDto filtros,
            IProgress<string> progresso)
        {
            var filiais = await CarregarFiliaisAsync(filtros).ConfigureAwait(false);
            if (!filiais.Any())
            {
                return;
            }

            var totalEstimado = await ContarRegistrosKardexLotesAsync(filtros).ConfigureAwait(false);

            // A one-element array serves as the shared counter because async methods cannot take
            // ref parameters; every branch task adds into element 0.
            var totalRemovido = new long[1];
            progresso?.Report($"Removendo lotes: {filiais.Count} filiais ({totalEstimado:N0} registros)");

            // Processa no máximo 3 filiais em paralelo.
            using (var semaforo = new SemaphoreSlim(
                        initialCount: Math.Min(filiais.Count, 3)))
            {
                // Every branch starts a task at once, but each waits on the semaphore before
                // deleting; with 5 branches, 3 run and the other 2 start as slots are released.
                await Task.WhenAll(filiais.Select(async filial =>
                {
                    await semaforo.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        await DeletarKardexDaFilialAsync(
                            filial,
                            filtros,
                            totalEstimado,
                            totalRemovido,
                            progresso).ConfigureAwait(false);
                    }
                    finally
                    {
                        // Releasing in finally frees the slot even when a branch's delete throws,
                        // so branches still waiting are not blocked.
                        semaforo.Release();
                    }
                })).ConfigureAwait(false);
            }
        }

        private static string MontarFiltroDatas(
            string coluna,
            DateTime dataInicio,
            DateTime? dataFim)
        {
            // Dates are inlined as yyyyMMdd literals; with an end date the range is inclusive at
            // both ends via BETWEEN, without one it is open-ended from the start date.
            return dataFim.HasValue
                ? $"AND {coluna} BETWEEN '{dataInicio:yyyyMMdd}' AND '{dataFim.Value:yyyyMMdd}'"
                : $"AND {coluna} >= '{dataInicio:yyyyMMdd}'";
        }

        private static string MontarSqlDeleteKardexLotes(
            int filial,
            FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            var temFiltroProduto = filtros.ListaCodigoProduto.Any();
            var temFiltroGrupo = filtros.ListaCodigoGrupo.Any();
            var temFiltroSubGrupo = filtros.ListaCodigoSubGrupo.Any();
            // Any product, group or subgroup filter adds the TBL_MATERIAIS join; a group or
            // subgroup filter also adds TBL_MATERIAIS_SUBGRUPO, which joins on M and so only
            // appears together with it.
            var precisaJoinMaterial = temFiltroProduto || temFiltroGrupo || temFiltroSubGrupo;
            var precisaJoinSubGrupo = temFiltroGrupo || temFiltroSubGrupo;

            var sql = new StringBuilder();
            // TOP caps each run at the batch size the caller's loop compares against.
            sql.AppendLine($"DELETE TOP ({TamanhoLoteDelete}) K");
            sql.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES K");
            sql.AppendLine("WHERE EXISTS (");
            sql.AppendLine("    SELECT 1");
            sql.AppendLine("    FROM TBL_MATERIAIS_ESTOQUE_LOTES E");

            if (precisaJoinMaterial)
            {
                sql.AppendLine("    INNER JOIN TBL_MATERIAIS M ON M.CD_MATERIAL = E.CD_MATERIAL");
            }

            if (precisaJoinSubGrupo)
            {
                sql.AppendLine("    INNER JOIN TBL_MATERIAIS_SUBGRUPO S ON S.CD_SUBGRUPO = M.CD_SUBGRUPO");
            }

            // The EXISTS ties each kardex row to a registered (lot, material) pair, and the
            // inlined branch code keeps each branch's statement on its own rows.
            sql.AppendLine("    WHERE E.CD_LOTE = K.CD_LOTE");
            sql.AppendLine("      AND E.CD_MATERIAL = K.CD_MATERIAL");
            sql.AppendLine($"      AND K.CD_FILIAL = {filial}");

            if (temFiltroProduto)
            {
                sql.AppendLine("      AND K.CD_MATERIAL IN (" + string.Join(", ", filtros.ListaCodigoProduto) + ")");
            }

            if (temFiltroGrupo)
            {
                // Example: group codes 3 and 7 give S.CD_GRUPO IN (3, 7), matching kardex rows
                // whose material's subgroup belongs to either group.
                sql.AppendLine("      AND S.CD_GRUPO IN (" + string.Join(", ", filtros.ListaCodigoGrupo) + ")");
            }

            if (temFiltroSubGrupo)
            {
                sql.AppendLine("      AND S.CD_SUBGRUPO IN (" + string.Join(", ", filtros.ListaCodigoSubGrupo) + ")");
            }

            if (filtros.DataInicio.HasValue)
            {
                sql.AppendLine("      " + MontarFiltroDatas("K.DT_LANCAMENTO", filtros.DataInicio.Value, filtros.DataFim));
            }

            sql.AppendLine(")");
            return sql.ToString();
        }

        private async Task<long> ContarRegistrosKardexLotesAsync(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // Total estimado: conta as linhas do kardex que cruzam com lotes.
            // Serve para o usuário ver o progresso do delete (X de Y registros).
            var sql = new StringBuilder();
            var filtroExistsMaterial = FiltroMaterialSqlBuilder.MontarExistsMaterial(
                filtros,
                "K.CD_MATERIAL");

            // COUNT_BIG returns bigint, which matches the long read back below.
            sql.AppendLine("SELECT COUNT_BIG(1)");
            sql.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES K");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_ESTOQUE_LOTES E");
            sql.AppendLine("    ON E.CD_LOTE = K.CD_LOTE");
            sql.AppendLine("   AND E.CD_MATERIAL = K.CD_MATERIAL");
            // WHERE 1 = 1 lets each optional filter start with AND whether or not earlier ones
            // were added.
            sql.AppendLine("WHERE 1 = 1");

            if (filtroExistsMaterial != null)
            {
                sql.AppendLine("AND " + filtroExistsMaterial);
            }

            if (filtros.ListaCodigoFilial.Any())
            {
                sql.AppendLine("AND K.CD_FILIAL IN (" + string.Join(", ", filtros.ListaCodigoFilial) + ")");
            }

            if (filtros.DataInicio.HasValue)
            {
                sql.AppendLine(MontarFiltroDatas("K.DT_LANCAMENTO", filtros.DataInicio.Value, filtros.DataFim));
            }

            // SELECT COUNT_BIG retorna uma linha com uma coluna.
            var resultado = await _repositorio.ExecutarComandoAsync<long>(sql.ToString()).ConfigureAwait(false);
            // FirstOrDefault yields 0 if no row comes back, which the progress code then reports
            // as 0%.
            return resultado.FirstOrDefault();
        }

        private static async Task<int> ExecutarComRetryDeadlock(
            IBancoContexto conexao,
            string sql)
        {
            // Delete em lote pesado pode esbarrar em deadlock. Tenta de novo algumas vezes.
            var tentativa = 1;
            // Error 1205 is SQL Server's deadlock-victim error. Attempts 1 to 4 are caught and
            // wait 500, 1000, 1500 and 2000 ms in turn. A deadlock on attempt 5, or any other
            // error, propagates to the caller.
            while (tentativa <= MaxTentativasDeadlock)
            {
                try
                {
                    // The returned value is taken as the number of rows removed, which drives the
                    // batch loop in DeletarKardexDaFilialAsync.
                    return await conexao.ExecutarComandoAsync(sql).ConfigureAwait(false);
                }
                catch (SqlException ex) when (ex.Number == 1205 && tentativa < MaxTentativasDeadlock)
                {
                    await System.Threading.Tasks.Task.Delay(tentativa * 500).ConfigureAwait(false);
                    tentativa++;
                }
            }

            return 0;
        }
    }
}
