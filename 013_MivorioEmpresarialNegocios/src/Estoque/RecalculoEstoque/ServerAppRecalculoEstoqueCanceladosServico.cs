using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Tabelas = Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// Fase final do recálculo de estoque (server app): trata itens cujo documento foi
    /// cancelado ou excluído entre a última execução e este recálculo. Esses itens ainda
    /// entram na fila com <c>BoolOk = false</c>, porém nunca geram registro no kardex
    /// (porque a ação correspondente não gera movimento de estoque). Como o bloco de
    /// processamento da fila trabalha apenas sobre os itens que possuem kardex, esses
    /// itens ficariam presos com <c>BoolOk = false</c> e <c>DataProcessamento = NULL</c>,
    /// poluindo as próximas execuções. Aqui eles recebem <c>DataProcessamento</c> e
    /// <c>BoolOk = true</c> diretamente, sem gerar lançamento de estoque.
    /// </summary>
    public class ServerAppRecalculoEstoqueCanceladosServico : AbstractServico, IServerAppRecalculoEstoqueCanceladosServico, IAutoInjecao
    {
        private const int TamanhoLoteAtualizacao = 1000;
        private readonly IBancoContexto _repositorio;

        public ServerAppRecalculoEstoqueCanceladosServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        /// <summary>
        /// Carrega os itens pendentes da fila sem correspondência no kardex.
        /// </summary>
        private async Task<List<MaterialEstoqueFila>> CarregarFilaSemKardexAsync()
        {
            // A fresh connection per call keeps this query off any connection or transaction the
            // caller holds open; it is disposed before the batched updates start.
            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                IQueryable<Tabelas.MaterialKardexEstoque> kardex = conn.BuscarTodosRegistros<Tabelas.MaterialKardexEstoque>();
                // Only pending rows (BoolOk false, no processing date) that have no kardex entry
                // matching on all four keys are taken. A row missing any one key match counts as
                // having no kardex and is closed here.
                return await conn.BuscarTodosRegistros<MaterialEstoqueFila>(
                        f => f.BoolOk == false && f.DataProcessamento == null)
                    .Where(f => kardex.Any(k =>
                        k.CodigoOrigem == f.CodigoOrigem &&
                        k.CodigoLancamento == f.CodigoLancamento &&
                        k.CodigoItem == f.CodigoIdItemLancamento &&
                        k.CodigoMaterial == f.CodigoMaterial) == false)
                    .OrderBy(f => f.CodigoEmpresa)
                    .ThenBy(f => f.CodigoFilial)
                    .ThenBy(f => f.CodigoMaterial)
                    .ThenBy(f => f.DataMovkardex)
                    .ToListAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Marca em lote, em transação curta, os itens informados como processados (data de processamento atual e BoolOk).
        /// </summary>
        private async Task MarcarComoProcessadosEmLotesAsync(List<MaterialEstoqueFila> fila, IProgress<DadosProgressoRecalculo> progresso)
        {
            List<long> identificadores = (from f in fila select f.CodigoId).ToList();
            int totalItens = identificadores.Count;
            int itensMarcados = 0;
            // One timestamp for the whole run, so every batch gets the same DataProcessamento even
            // if batches span several seconds.
            DateTime dataProcessamento = DateTime.Now;

            for (int indice = 0; indice < totalItens; indice += TamanhoLoteAtualizacao)
            {
                // The last batch is shorter: with 2,500 items the ranges are 0–999, 1000–1999 and
                // 2000–2499 (count 500). Min keeps GetRange inside the list.
                List<long> lote = identificadores.GetRange(indice, Math.Min(TamanhoLoteAtualizacao, totalItens - indice));

                // Each batch uses its own short-lived connection, so a failure leaves earlier
                // batches committed and later ones still pending for the next run.
                using (IBancoContexto conn = _repositorio.ObterNovaConexao())
                {
                    // The id list becomes an IN clause, and batches of 1,000 keep its parameter
                    // count bounded.
                    await conn.BuscarTodosRegistros<MaterialEstoqueFila>(f => lote.Contains(f.CodigoId))
                        .Set(f => f.BoolOk, true)
                        .Set(f => f.DataProcessamento, dataProcessamento)
                        .UpdateAsync().ConfigureAwait(false);
                }

                itensMarcados += lote.Count;
                // Safe from division by zero because the loop only runs when totalItens > 0.
                // Example: 1,000 of 2,500 gives 40.
                int percentual = (int)((double)itensMarcados / totalItens * 100);
                progresso?.Report(new DadosProgressoRecalculo()
                {
                    Mensagem = $"Cancelados/excluídos: {percentual}% — {itensMarcados:N0} de {totalItens:N0} itens",
                    ItensProcessados = lote.Count
                });
            }
        }

        /// <summary>
        /// Marca os itens da fila sem Kardex como processados, apesar de nunca terem sido efetivamente submetidos ao cálculo de estoque. Os itens cujo documento foi estornado por cancelamento ou exclusão não geram movimentação de estoque, ficando sem kardex. Se não fossem tratados, permaneceriam com BoolOk = 0 e DataProcessamento = NULL, sendo sempre relistados em execuções futuras e gerando consultas desperdiçadas.
        /// </summary>
        /// <param name="isEstoqueImportacaoDados">Indica se o estoque da empresa está marcado para importação de dados (assume o Kardex como fonte da verdade e pula o recálculo). Quando for <c>true</c>, não há lógica para estes itens e o método retorna sem executar queries.</param>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <returns>Resposta de sucesso.</returns>
        public async Task<ServicoResposta> MarcarCanceladosSemKardexAsync(bool isEstoqueImportacaoDados, IProgress<DadosProgressoRecalculo> progresso = null)
        {
            // In data-import mode the kardex is taken as the source of truth, so nothing is
            // touched and no query is run.
            if (isEstoqueImportacaoDados)
                return this.Response();

            progresso?.Report(new DadosProgressoRecalculo()
            {
                Processo = "4 - CANCELADOS/EXCLUÍDOS",
                Mensagem = "Processando cancelados/excluídos da fila..."
            });

            List<MaterialEstoqueFila> fila = await CarregarFilaSemKardexAsync().ConfigureAwait(false);
            // An empty result returns before the batch loop, so no progress with a zero total is
            // reported.
            if (fila.Count == 0)
                return this.Response();

            progresso?.Report(new DadosProgressoRecalculo()
            {
                Mensagem = $"Cancelados/excluídos: {fila.Count:N0} itens encontrados",
                TotalItens = fila.Count,
                ItensProcessados = 0
            });

            await MarcarComoProcessadosEmLotesAsync(fila, progresso).ConfigureAwait(false);

            progresso?.Report(new DadosProgressoRecalculo()
            {
                Mensagem = $"Cancelados/excluídos: {fila.Count:N0} itens marcados como processados",
                Produto = string.Empty,
                ItensProcessados = 0
            });

            return this.Response();
        }
    }
}
