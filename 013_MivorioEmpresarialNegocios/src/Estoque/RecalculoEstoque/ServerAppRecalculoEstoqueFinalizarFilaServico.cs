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
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// Marca como processados, em lote, os TabEstoqueFila processados pelo processo de recalculo de estoque (server app).
    /// </summary>
    public class ServerAppRecalculoEstoqueFinalizarFilaServico : AbstractServico, IServerAppRecalculoEstoqueFinalizarFilaServico, IAutoInjecao
    {
        private const int TamanhoLoteAtualizacao = 1000;
        private readonly IBancoContexto _repositorio;

        public ServerAppRecalculoEstoqueFinalizarFilaServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        /// <summary>
        /// Atualiza os itens processados em lote, marcando-os com a data de processamento atual e BoolOk como true.
        /// </summary>
        /// <param name="fila">Itens da fila que devem ser marcados como processados.</param>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <returns>Resposta de sucesso.</returns>
        public async Task<ServicoResposta> MarcarFilaComoProcessadaAsync(List<MaterialEstoqueFila> fila, IProgress<DadosProgressoRecalculo> progresso = null)
        {
            // Null and empty input are both treated as nothing to do and return success without
            // opening a connection.
            if (fila == null || fila.Count == 0)
                return this.Response();

            List<long> identificadores = fila.Select(f => f.CodigoId).ToList();
            int totalItens = identificadores.Count;

            ReportarInicio(progresso, totalItens);

            // Taken once before the loop so all batches share the same processing date.
            DateTime dataProcessamento = DateTime.Now;
            int itensMarcados = 0;

            for (int indice = 0; indice < totalItens; indice += TamanhoLoteAtualizacao)
            {
                // The final slice takes only the remainder: 2,300 ids give batches of 1,000, 1,000
                // and 300.
                List<long> lote = identificadores.GetRange(indice, Math.Min(TamanhoLoteAtualizacao, totalItens - indice));
                // Batches are committed one at a time; if one throws, those already updated stay
                // marked and the rest remain pending.
                await AtualizarLoteAsync(lote, dataProcessamento).ConfigureAwait(false);
                itensMarcados += lote.Count;
                ReportarProgresso(progresso, itensMarcados, totalItens, lote.Count);
            }

            ReportarConclusao(progresso, totalItens);
            return this.Response();
        }

        /// <summary>
        /// Envia o progresso de conclusão do processamento da fila.
        /// </summary>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <param name="totalItens">Total de itens processados.</param>
        private static void ReportarConclusao(IProgress<DadosProgressoRecalculo> progresso, int totalItens)
        {
            progresso?.Report(new DadosProgressoRecalculo()
            {
                Mensagem = $"Fila finalizada: {totalItens:N0} itens marcados como processados",
                Produto = string.Empty,
                ItensProcessados = 0
            });
        }

        /// <summary>
        /// Envia o progresso inicial do processamento da fila.
        /// </summary>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <param name="totalItens">Total de itens a processar.</param>
        private static void ReportarInicio(IProgress<DadosProgressoRecalculo> progresso, int totalItens)
        {
            progresso?.Report(new DadosProgressoRecalculo()
            {
                Processo = "Finalizando fila",
                Mensagem = $"Marcando {totalItens:N0} itens como processados...",
                TotalItens = totalItens,
                ItensProcessados = 0
            });
        }

        /// <summary>
        /// Envia o progresso de atualização da fila para o callback.
        /// </summary>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <param name="itensMarcados">Quantidade de itens já marcados como processados.</param>
        /// <param name="totalItens">Total de itens a processar.</param>
        /// <param name="incremento">Quantidade de itens do lote atual.</param>
        private static void ReportarProgresso(IProgress<DadosProgressoRecalculo> progresso, int itensMarcados, int totalItens, int incremento)
        {
            // totalItens is never zero here because the caller returns early on an empty queue.
            // Integer truncation means 999 of 1,000 reports 99.
            int percentual = (int)((double)itensMarcados / totalItens * 100);
            progresso?.Report(new DadosProgressoRecalculo()
            {
                Mensagem = $"Finalizando fila: {percentual}% — {itensMarcados:N0} de {totalItens:N0} itens",
                ItensProcessados = incremento
            });
        }

        /// <summary>
        /// Atualiza um lote de itens da fila, marcando-os como processados com a data de processamento.
        /// </summary>
        /// <param name="identificadores">Identificadores dos itens a atualizar.</param>
        /// <param name="dataProcessamento">Data em que o processamento ocorreu.</param>
        private async Task AtualizarLoteAsync(List<long> identificadores, DateTime dataProcessamento)
        {
            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                await conn.BuscarTodosRegistros<MaterialEstoqueFila>(f => identificadores.Contains(f.CodigoId))
                    .Set(f => f.BoolOk, true)
                    .Set(f => f.DataProcessamento, dataProcessamento)
                    .UpdateAsync().ConfigureAwait(false);
            }
        }
    }
}
