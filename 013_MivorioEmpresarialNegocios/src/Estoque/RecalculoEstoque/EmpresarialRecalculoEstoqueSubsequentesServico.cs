/*
 * Loads every stock movement record dated from a start date onward, optionally limited to chosen
 * branches and to materials matched by product, group or subgroup filters. It then calls the
 * stored procedure PROCEDURE_CALCULA_ESTOQUE once for each record. Sixteen loader calls feed one
 * list, which is sorted by date, company, branch and material. The sorted list is then split into
 * one queue entry per material. Five workers drain that queue concurrently, each on its own
 * connection, and share a read-only snapshot of the company flags and the import-data flag loaded
 * once beforehand.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Estoque;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public partial class EmpresarialRecalculoEstoqueSubsequentesServico : AbstractServico, IEmpresarialRecalculoEstoqueSubsequentesServico, IAutoInjecao
    {
        /// <summary>
        /// Caps the number of concurrent workers, and so the number of open connections and
        /// simultaneous procedure calls, at five.
        /// </summary>
        private const int NumeroWorkers = 5;

        private readonly IBancoContexto _repositorio;

        public EmpresarialRecalculoEstoqueSubsequentesServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }
        public async Task<ServicoResposta> ProcessarSubsequentesAsync(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // Without a start date nothing is loaded. The caller gets the same Response as a
            // completed run.
            if (filtros.DataInicio == null) return Response();

            // Null means no material restriction at all. A non-null list restricts every loader to
            // those material codes, so null and an empty list must stay distinct.
            IReadOnlyList<int>? materiais =
                (filtros.ListaCodigoProduto.Any() || filtros.ListaCodigoGrupo.Any() || filtros.ListaCodigoSubGrupo.Any())
                ? await EmpresarialRecalculoEstoqueLimpezaTabelaKardexServico
                    .CarregarMateriaisFiltradosAsync(_repositorio, filtros)
                    .ConfigureAwait(false)
                : null;

            // The filters were given but matched no material, so stop here rather than load
            // anything.
            if (materiais != null && !materiais.Any()) return Response();

            var registros = await CarregarRegistrosTodosOrigensAsync(
                filtros.DataInicio.Value,
                filtros.ListaCodigoFilial,
                materiais).ConfigureAwait(false);

            // Nothing matched the date, branch and material criteria, so the configuration and
            // procedure steps are skipped.
            if (!registros.Any()) return Response();

            var configuracoes = await CarregarConfiguracoesAsync().ConfigureAwait(false);

            await ExecutarProcedureParaRegistrosAsync(registros, configuracoes).ConfigureAwait(false);

            return Response();
        }

        /// <summary>
        /// Maps each company code to its lot and warehouse control flags. ToDictionary throws if
        /// two companies share a Codigo. The import-data flag comes from the first
        /// ConfiguracoesServerApp row and falls back to false when that table is empty.
        /// </summary>
        private async Task<(Dictionary<int, (bool UsaControleLotes, bool UsaControleAlmoxarifado)> Empresas, bool IsEstoqueImportacaoDados)> CarregarConfiguracoesAsync()
        {
            var empresasLista = await _repositorio
                    .BuscarTodosRegistros<Empresa>()
                    .ToListAsync().ConfigureAwait(false);

            var empresas = empresasLista.ToDictionary(e => e.Codigo, e => (e.UsaControleLotes, e.UsaControleAlmoxarifado));

            var configuracoesServerApp = await _repositorio
                .BuscarTodosRegistros<ConfiguracoesServerApp>()
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            var isEstoqueImportacaoDados = configuracoesServerApp?.IsEstoqueImportacaoDados ?? false;

            return (empresas, isEstoqueImportacaoDados);
        }

        /// <summary>
        /// The loaders run one after another on the shared context, never in parallel. Their call
        /// order matters because LINQ OrderBy is stable. Records that tie on all four sort keys
        /// keep the order in which they were appended.
        /// </summary>
        private async Task<List<RegistroOrigem>> CarregarRegistrosTodosOrigensAsync(
            DateTime dataInicio,
            IEnumerable<int> filiais,
            IReadOnlyList<int>? materiais)
        {
            // Materialises the branch sequence once so that each loader receives the same list
            // instead of re-enumerating the caller's sequence.
            var filiaisList = filiais.ToList();
            var todos = new List<RegistroOrigem>();

            todos.AddRange(await CarregarNfEntradaAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarNotasEmitidasAsync(dataInicio, filiaisList, materiais, ETipoOperacaoDocumento.Entrada, EOrigemMovimentoEstoque.Compras).ConfigureAwait(false));
            todos.AddRange(await CarregarOrdemProducaoProdutoProduzidoAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarFracionamentoProducaoEntradaAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarRequisicaoAsync(dataInicio, filiaisList, materiais, ETipoOperacaoRequisicao.Entrada, EOrigemMovimentoEstoque.DevolucaoAlmoxarifado).ConfigureAwait(false));
            todos.AddRange(await CarregarTransferenciaAlmoxarifadoAsync(dataInicio, filiaisList, materiais, EOrigemMovimentoEstoque.TransferenciaSaidaAlmoxarifado).ConfigureAwait(false));
            todos.AddRange(await CarregarNotasFaturamentoAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarRequisicaoAsync(dataInicio, filiaisList, materiais, ETipoOperacaoRequisicao.Saida, EOrigemMovimentoEstoque.RequisicaoAlmoxarifado).ConfigureAwait(false));
            todos.AddRange(await CarregarNotasEmitidasAsync(dataInicio, filiaisList, materiais, ETipoOperacaoDocumento.Saida, EOrigemMovimentoEstoque.Vendas).ConfigureAwait(false));
            todos.AddRange(await CarregarPdvAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarOrdemProducaoConsumoAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarFracionamentoProducaoSaidaAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarOrdemServicoMateriaPrimaAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarNotasFaturamentoServicosAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));
            todos.AddRange(await CarregarTransferenciaAlmoxarifadoAsync(dataInicio, filiaisList, materiais, EOrigemMovimentoEstoque.TransferenciaEntradaAlmoxarifado).ConfigureAwait(false));
            todos.AddRange(await CarregarContagemEstoqueAsync(dataInicio, filiaisList, materiais).ConfigureAwait(false));

            // Worked example: a purchase and a sale of material 10 share the same day, company and
            // branch. The purchase is appended by the Compras call, before the Vendas call, so it
            // stays ahead of the sale after sorting.
            return todos
                .OrderBy(r => r.DataKardex)
                .ThenBy(r => r.CodigoEmpresa)
                .ThenBy(r => r.CodigoFilial)
                .ThenBy(r => r.CodigoMaterial)
                .ToList();
        }

        /// <summary>
        /// GroupBy keeps the elements of each group in source order, so each group's records remain
        /// in the date order produced by the sort. Groups enter the queue in order of their
        /// material's earliest record. The method completes only when every worker has emptied the
        /// queue or failed.
        /// </summary>
        private async Task ExecutarProcedureParaRegistrosAsync(
            List<RegistroOrigem> registros,
            (Dictionary<int, (bool UsaControleLotes, bool UsaControleAlmoxarifado)> Empresas, bool IsEstoqueImportacaoDados) configuracoes)
        {
            // Records are grouped by material, so one worker runs every record of a product in
            // sorted order; up to five products run at once.
            var fila = new ConcurrentQueue<List<RegistroOrigem>>(
                registros.GroupBy(r => r.CodigoMaterial).Select(g => g.ToList()));

            var workers = Enumerable.Range(0, NumeroWorkers).Select(async _ =>
            {
                // Each worker opens its own connection because the workers issue calls at the same
                // time. The connection is disposed when this worker finds the queue empty.
                using var conexao = _repositorio.ObterNovaConexao();

                // Workers take whole material groups, so a material is never split between
                // workers. A worker that finishes a small group immediately takes the next one.
                while (fila.TryDequeue(out var grupo))
                foreach (var registro in grupo)
                {
                    // A company code missing from the lookup is treated as using neither lot nor
                    // warehouse control.
                    var (usaControleLotesDaEmpresa, usaControleAlmoxarifado) = configuracoes.Empresas.TryGetValue(registro.CodigoEmpresa, out var config)
                        ? config
                        : (false, false);

                    // The lot flag is true when either the company or the individual record uses
                    // lot control. The date goes out as a six-character string, so 15 March 2024
                    // becomes "240315". The calculation type is always 0.
                    DataParameter[] parametros =
                    [
                        new("@CD_EMPRESA",                  registro.CodigoEmpresa),
                        new("@CD_ORIGEM",                   (int)registro.CodigoOrigem),
                        new("@CD_LANCAMENTO",               registro.CodigoLancamento),
                        new("@CD_ID",                       registro.IdItem),
                        new("@DT_KARDEX",                   registro.DataKardex.ToString("yyMMdd")),
                        new("@CD_FILIAL",                   registro.CodigoFilial),
                        new("@CD_MATERIAL",                 registro.CodigoMaterial),
                        new("@X_ESTOQUE_LOTE",              usaControleLotesDaEmpresa || registro.EstoqueLote),
                        new("@X_ESTOQUE_ALMOXARIFADO",      usaControleAlmoxarifado),
                        new("@X_ESTOQUE_IMPORTACAO_DADOS",  configuracoes.IsEstoqueImportacaoDados),
                        new("@NR_TIPO_CALCULO",             0)
                    ];

                    // The call is awaited before the next record starts, so a material's records
                    // reach the procedure strictly one at a time and in sorted order.
                    await conexao
                        .ExecuteProcedureAsync("PROCEDURE_CALCULA_ESTOQUE", parametros)
                        .ConfigureAwait(false);
                }
            }).ToArray();

            await Task.WhenAll(workers).ConfigureAwait(false);
        }

        /// <summary>
        /// Holds one movement row gathered by a loader. Its fields are the sort keys and the values
        /// passed to the procedure.
        /// </summary>
        private class RegistroOrigem
        {
            public int CodigoEmpresa { get; set; }
            public int CodigoFilial { get; set; }
            public int CodigoLancamento { get; set; }
            public int CodigoMaterial { get; set; }
            public EOrigemMovimentoEstoque CodigoOrigem { get; set; }
            public DateTime DataKardex { get; set; }
            public bool EstoqueLote { get; set; }
            public int IdItem { get; set; }
        }
    }
}
