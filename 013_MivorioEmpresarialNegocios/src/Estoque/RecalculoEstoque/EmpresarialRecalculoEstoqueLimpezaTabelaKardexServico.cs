/*
 * Clears stock ledger, balance and cost tables before a stock recalculation. A general
 * recalculation truncates seven fixed tables through the injected context. Otherwise the filters
 * decide which tables are cleaned, and each one is emptied by repeated DELETE TOP batches that
 * share one WHERE clause built from material, date and filial conditions. Outside retroactive
 * mode, the nonclustered indexes of those tables are disabled before the deletes and rebuilt
 * afterwards. All of this runs on a separate connection with a longer command timeout, and
 * progress text is reported only when a progress sink is given.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Builders;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class EmpresarialRecalculoEstoqueLimpezaTabelaKardexServico : AbstractServico, IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico, IAutoInjecao
    {
        /// <summary>
        /// The alias is used as the DELETE target, in the FROM clause and in every filter column,
        /// so all three must keep the same value.
        /// </summary>
        private const string AliasTabela = "T";
        /// <summary>
        /// Used both as the TOP size of each DELETE and as the loop's stop test; a batch smaller
        /// than this value means the table has nothing left to match.
        /// </summary>
        private const int TamanhoLoteDelete = 50000;
        /// <summary>
        /// Applied only to the dedicated connection used for per-material cleaning; the truncate
        /// path runs on the injected context with its own timeout.
        /// </summary>
        private const int TimeoutComandoSqlEmSegundos = 600;

        /// <summary>
        /// Runs the truncates and the material count, and opens the separate connection used for
        /// batched deletes.
        /// </summary>
        private readonly IBancoContexto _repositorio;

        public EmpresarialRecalculoEstoqueLimpezaTabelaKardexServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        public async Task<ServicoResposta> LimparKardexAsync(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso = null, bool retroativo = false)
        {
            // A general recalculation ignores every other filter and the retroativo flag.
            if (filtros.RecalculoGeral())
            {
                await LimparTodasAsTabelasViaTruncate(progresso)
                    .ConfigureAwait(false);

                return Response();
            }

            await LimparTabelasPorMaterial(filtros, progresso, retroativo)
                .ConfigureAwait(false);

            return Response();
        }

        /// <summary>
        /// Recálculo geral: zera as tabelas via TRUNCATE TABLE.
        /// </summary>
        private async Task LimparTodasAsTabelasViaTruncate(IProgress<string> progresso)
        {
            // Order matters only for the progress text; each table is truncated on its own command
            // with no transaction around the loop.
            var tabelas = new[]
            {
                ("Movimentacao Fila", "DBO.TBL_MATERIAIS_ESTOQUE_FILA"),
                ("Kardex Custo", "DBO.TBL_MATERIAIS_KARDEX_CUSTO"),
                ("Kardex Estoque", "DBO.TBL_MATERIAIS_KARDEX_ESTOQUE"),
                ("Estoque", "DBO.TBL_MATERIAIS_ESTOQUE"),
                ("Estoque Lotes", "DBO.TBL_MATERIAIS_ESTOQUE_LOTES"),
                ("Estoque Almoxarifado", "DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO"),
                ("Kardex Estoque Almoxarifado", "DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO"),
            };

            for (int i = 0; i < tabelas.Length; i++)
            {
                var (descricao, nomeTabela) = tabelas[i];

                // Example: for the first of 7 tables this reports "1 de 7 - 14.3%".
                progresso?.Report($"Preparando tabelas: {descricao} ({i + 1} de {tabelas.Length} - {((i + 1) * 100.0 / tabelas.Length):F1}%)");

                await _repositorio.ExecutarComandoAsync($"TRUNCATE TABLE {nomeTabela}").ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Maps the filter predicates to cleaning operations, so one to six tables may be chosen,
        /// or none if no predicate holds. Only the queue table filters on DT_MOVKARDEX; the others
        /// keep the default DT_LANCAMENTO. Estoque Lotes and Estoque Almoxarifado never get the
        /// date or filial filter, so only the material condition, if any, limits their deletes.
        /// </summary>
        private static List<OperacaoLimpeza> MontarListaOperacoesLimpeza(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            var operacoes = new List<OperacaoLimpeza>();

            if (filtros.RecalcularTudo())
            {
                operacoes.Add(new OperacaoLimpeza("Movimentacao Fila", "DBO.TBL_MATERIAIS_ESTOQUE_FILA", filtros,
                    aplicarFiltroDataEFilial: true, colunaData: "DT_MOVKARDEX"));
            }

            if (filtros.RecalcularTudoOuCusto())
            {
                operacoes.Add(new OperacaoLimpeza("Kardex Custo", "DBO.TBL_MATERIAIS_KARDEX_CUSTO", filtros,
                    aplicarFiltroDataEFilial: true));
            }

            if (filtros.RecalcularTudoOuEstoque())
            {
                operacoes.Add(new OperacaoLimpeza("Kardex Estoque", "DBO.TBL_MATERIAIS_KARDEX_ESTOQUE", filtros,
                    aplicarFiltroDataEFilial: true));

                operacoes.Add(new OperacaoLimpeza("Estoque Lotes", "DBO.TBL_MATERIAIS_ESTOQUE_LOTES", filtros));

                operacoes.Add(new OperacaoLimpeza("Estoque Almoxarifado", "DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO", filtros));

                operacoes.Add(new OperacaoLimpeza("Kardex Estoque Almoxarifado", "DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO ", filtros,
                    aplicarFiltroDataEFilial: true));
            }

            return operacoes;
        }

        /// <summary>
        /// Counting is skipped when no one listens, so the row count query costs nothing in the
        /// retroactive path.
        /// </summary>
        private async Task DeletarRegistrosEmLotes(IBancoContexto conexao, OperacaoLimpeza operacao, IProgress<string> progresso)
        {
            string sql = MontarSqlDeleteEmMassa(operacao);

            long totalEstimado = progresso != null
                ? await ContarRegistrosOperacaoAsync(conexao, operacao)
                    .ConfigureAwait(false)
                : 0;

            long totalRemovido = 0;

            progresso?.Report($"Limpando {operacao.Descricao}: 0 de {totalEstimado:N0} (0,0%)");
            // Example with 120,000 matching rows: batches remove 50,000, 50,000 and 20,000,
            // reporting 41.7%, 83.3% and 100.0%; the third batch is under the batch size, so the
            // loop stops without a fourth round trip. With zero matching rows the first DELETE
            // returns 0 and it ends at once.
            while (true)
            {
                int removidos = await conexao.ExecutarComandoAsync(sql).ConfigureAwait(false);

                if (removidos == 0)
                    break;

                totalRemovido += removidos;

                // The count is taken before any delete, so the percentage is an estimate; a zero
                // estimate shows 100 instead of dividing by zero.
                double percentual = totalEstimado > 0
                    ? (totalRemovido * 100.0) / totalEstimado
                    : 100;

                progresso?.Report($"Limpando {operacao.Descricao}: {totalRemovido:N0} de {totalEstimado:N0} ({percentual:F1}%)");

                if (removidos < TamanhoLoteDelete)
                    break;
            }
        }

        private async Task LimparTabelasPorMaterial(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso, bool retroativo)
        {
            // With a material filter that matches no material, the method returns before opening a
            // connection, so no table is touched.
            if (FiltroMaterialSqlBuilder.TemFiltroMaterial(filtros))
            {
                progresso?.Report("Carregando produtos para limpeza...");

                long totalMateriais = await ContarMateriaisFiltradosAsync(filtros)
                    .ConfigureAwait(false);

                if (totalMateriais == 0)
                {
                    progresso?.Report("Nenhum produto encontrado para os filtros informados");
                    return;
                }

                progresso?.Report($"{totalMateriais:N0} produtos encontrados");
            }

            var operacoes = MontarListaOperacoesLimpeza(filtros);

            progresso?.Report($"Iniciando limpeza de {operacoes.Count} tabelas");

            // The using block disposes the dedicated connection on every exit, including the early
            // return of the retroactive path.
            using (IBancoContexto conexao = _repositorio.ObterNovaConexao())
            {
                conexao.DefinirTimeout(TimeoutComandoSqlEmSegundos);

                if (retroativo)
                {
                    await DeletarEmLotesSemIndicesAsync(conexao, operacoes)
                        .ConfigureAwait(false);

                    return;
                }

                await DeletarEmLotesComGerenciamentoDeIndicesAsync(conexao, operacoes, progresso)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// retroativo=true: tabelas pequenas onde o rebuild de índices custaria mais do que economizaria.
        /// </summary>
        private async Task DeletarEmLotesSemIndicesAsync(
            IBancoContexto conexao, List<OperacaoLimpeza> operacoes)
        {
            foreach (var operacao in operacoes)
            {
                await DeletarRegistrosEmLotes(conexao, operacao, progresso: null)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Disabling happens outside the try, so if it fails no delete runs; once it succeeds, the
        /// finally block rebuilds even when a delete throws, leaving the tables with usable
        /// indexes.
        /// </summary>
        private async Task DeletarEmLotesComGerenciamentoDeIndicesAsync(
            IBancoContexto conexao, List<OperacaoLimpeza> operacoes, IProgress<string> progresso)
        {
            var tabelasAfetadas = operacoes.Select(op => op.NomeTabela).ToArray();

            await AlterarIndicesNaoClusteredAsync(conexao, tabelasAfetadas, "DISABLE", progresso)
                .ConfigureAwait(false);

            try
            {
                foreach (var operacao in operacoes)
                {
                    await DeletarRegistrosEmLotes(conexao, operacao, progresso)
                        .ConfigureAwait(false);
                }
            }
            finally
            {
                await AlterarIndicesNaoClusteredAsync(conexao, tabelasAfetadas, "REBUILD", progresso)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Any action other than DISABLE selects indexes that are currently disabled, so REBUILD
        /// acts on every disabled nonclustered index of the table, not only the ones this run
        /// turned off.
        /// </summary>
        private static async Task AlterarIndicesNaoClusteredAsync(
            IBancoContexto conexao, string[] tabelas, string acao, IProgress<string> progresso)
        {
            string filtroEstado = acao == "DISABLE"
                ? "i.is_disabled = 0"
                : "i.is_disabled = 1";

            for (int i = 0; i < tabelas.Length; i++)
            {
                string tabela = tabelas[i];

                progresso?.Report($"Otimizando tabelas: {i + 1} de {tabelas.Length} ({((i + 1) * 100.0 / tabelas.Length):F1}%)");

                // Builds one ALTER INDEX statement per matching index into a variable and runs
                // them together. The table name is matched against schema.table, with an uppercase
                // DBO. prefix lowered, so DBO.TBL_MATERIAIS_KARDEX_CUSTO is compared as
                // dbo.TBL_MATERIAIS_KARDEX_CUSTO. When no index matches, an empty batch is
                // executed.
                string sql = $@"
                    DECLARE @sql NVARCHAR(MAX) = N'';
                    SELECT @sql += N'ALTER INDEX ' + QUOTENAME(i.name) + N' ON ' + QUOTENAME(s.name) + N'.' + QUOTENAME(t.name) + N' {acao};' + CHAR(13)
                    FROM sys.indexes i
                    INNER JOIN sys.tables t ON i.object_id = t.object_id
                    INNER JOIN sys.schemas s ON t.schema_id = s.schema_id
                    WHERE s.name + '.' + t.name = REPLACE('{tabela}', 'DBO.', 'dbo.')
                      AND i.type_desc = 'NONCLUSTERED'
                      AND {filtroEstado};
                    EXEC sp_executesql @sql;";

                await conexao.ExecutarComandoAsync(sql).ConfigureAwait(false);
            }
        }

        private static async Task<long> ContarRegistrosOperacaoAsync(IBancoContexto conexao, OperacaoLimpeza operacao)
        {
            string sql = MontarSqlContarRegistros(operacao);

            // FirstOrDefault yields 0 when the query returns no row.
            return (await conexao.ExecutarComandoAsync<long>(sql).ConfigureAwait(false)).FirstOrDefault();
        }

        private static string MontarSqlContarRegistros(OperacaoLimpeza operacao)
        {
            var sql = new StringBuilder();

            sql.AppendLine($"SELECT COUNT_BIG(1) FROM {operacao.NomeTabela} {AliasTabela}");

            AdicionarFiltrosSql(sql, operacao);

            return sql.ToString();
        }

        private static string MontarSqlDeleteEmMassa(OperacaoLimpeza operacao)
        {
            var sql = new StringBuilder();

            // DELETE TOP removes an arbitrary set of up to the batch size of matching rows per
            // call; the caller repeats it until fewer rows come back.
            sql.AppendLine($"DELETE TOP ({TamanhoLoteDelete}) {AliasTabela} FROM {operacao.NomeTabela} {AliasTabela}");

            AdicionarFiltrosSql(sql, operacao);

            return sql.ToString();
        }

        /// <summary>
        /// Shared by the count and the delete, so both see exactly the same rows. When no condition
        /// applies, no WHERE is written and the batches empty the whole table.
        /// </summary>
        private static void AdicionarFiltrosSql(StringBuilder sql, OperacaoLimpeza operacao)
        {
            var filtrosSql = new List<string>();

            // The EXISTS condition is correlated to the row's CD_MATERIAL; a null result means the
            // filters carry no material restriction.
            string filtroMaterial = FiltroMaterialSqlBuilder.MontarExistsMaterial(
                operacao.Filtros,
                $"{AliasTabela}.CD_MATERIAL");

            if (filtroMaterial != null)
            {
                filtrosSql.Add(filtroMaterial);
            }

            if (operacao.AplicarFiltroDataEFilial)
            {
                // Dates are written as yyyyMMdd literals; BETWEEN includes both ends. An end date
                // without a start date adds no date condition at all.
                if (operacao.Filtros.DataInicio != null)
                {
                    filtrosSql.Add(operacao.Filtros.DataFim != null
                        ? $"{AliasTabela}.{operacao.ColunaData} BETWEEN '{operacao.Filtros.DataInicio.Value:yyyyMMdd}' AND '{operacao.Filtros.DataFim.Value:yyyyMMdd}'"
                        : $"{AliasTabela}.{operacao.ColunaData} >= '{operacao.Filtros.DataInicio.Value:yyyyMMdd}'");
                }

                if (operacao.Filtros.ListaCodigoFilial.Any())
                {
                    // Codes are joined straight into the text, so filiais 1 and 3 become
                    // "T.CD_FILIAL IN (1, 3)"; an empty list adds nothing.
                    filtrosSql.Add($"{AliasTabela}.CD_FILIAL IN ({string.Join(", ", operacao.Filtros.ListaCodigoFilial)})");
                }
            }

            for (int i = 0; i < filtrosSql.Count; i++)
            {
                // The first condition opens the WHERE and each later one is joined with AND.
                sql.AppendLine((i == 0 ? "WHERE" : "  AND") + $" {filtrosSql[i]}");
            }
        }

        private async Task<long> ContarMateriaisFiltradosAsync(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            string sql = FiltroMaterialSqlBuilder.MontarContagemMateriais(filtros);

            return (await _repositorio.ExecutarComandoAsync<long>(sql).ConfigureAwait(false)).FirstOrDefault();
        }

        /// <summary>
        /// Loads material codes through a query instead of raw SQL; empty filter lists turn their
        /// condition into true, so with no lists every material is returned. Results are
        /// deduplicated and sorted ascending.
        /// </summary>
        public static async Task<IReadOnlyList<int>> CarregarMateriaisFiltradosAsync(
            IBancoContexto repositorio, FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            bool filtrarPorProduto = filtros.ListaCodigoProduto.Any();
            bool filtrarPorSubGrupo = filtros.ListaCodigoSubGrupo.Any();
            bool filtrarPorGrupo = filtros.ListaCodigoGrupo.Any();

            Func<ITable<Material>, IQueryable<Material>> carregarSubGrupo = null;

            if (filtrarPorGrupo)
            {
                // The subgroup is joined only when the group filter needs it; with it, materials
                // without a subgroup are excluded.
                carregarSubGrupo = tabela => tabela.LoadWith(material => material.SubGrupo);
            }

            var codigosMateriais = await repositorio.BuscarProjecaoAsync<Material, int>(
                    material => (!filtrarPorProduto || filtros.ListaCodigoProduto.Contains(material.Codigo)) &&
                                (!filtrarPorSubGrupo || filtros.ListaCodigoSubGrupo.Contains(material.CodigoSubGrupo)) &&
                                (!filtrarPorGrupo || (material.SubGrupo != null && filtros.ListaCodigoGrupo.Contains(material.SubGrupo.CodigoGrupo))),
                    material => material.Codigo,
                    carregarSubGrupo)
                .ConfigureAwait(false);

            return codigosMateriais.Distinct().OrderBy(codigo => codigo).ToList();
        }

        /// <summary>
        /// Describes one table to clean: ColunaData matters only when AplicarFiltroDataEFilial is
        /// true, and Filtros is the same instance shared by every operation.
        /// </summary>
        private class OperacaoLimpeza
        {
            public OperacaoLimpeza(string descricao, string nomeTabela,
                FiltrosRecalcularEstoqueEnvioDto filtros,
                bool aplicarFiltroDataEFilial = false,
                string colunaData = "DT_LANCAMENTO")
            {
                Descricao = descricao;
                NomeTabela = nomeTabela;
                Filtros = filtros;
                AplicarFiltroDataEFilial = aplicarFiltroDataEFilial;
                ColunaData = colunaData;
            }

            public string Descricao { get; }

            public string NomeTabela { get; }

            public FiltrosRecalcularEstoqueEnvioDto Filtros { get; }

            public bool AplicarFiltroDataEFilial { get; }

            public string ColunaData { get; }
        }
    }
}
