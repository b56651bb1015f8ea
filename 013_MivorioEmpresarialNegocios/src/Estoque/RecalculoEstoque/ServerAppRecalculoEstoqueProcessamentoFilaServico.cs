/*
 * Loads the pending stock-queue movements for stock recalculation, in processing order, and reads
 * one server configuration flag. CarregarFilaAsync wraps the private loader and reports progress
 * before and after the query. Each query opens its own connection from the injected context and
 * disposes of it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class ServerAppRecalculoEstoqueProcessamentoFilaServico : AbstractServico, IServerAppRecalculoEstoqueProcessamentoFilaServico, IAutoInjecao
    {
        /// <summary>
        /// Used only as a factory for new connections, so no connection is held between calls.
        /// </summary>
        private readonly IBancoContexto _repositorio;

        public ServerAppRecalculoEstoqueProcessamentoFilaServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        public async Task<ServicoResposta<List<MaterialEstoqueFila>>> CarregarFilaAsync(IProgress<DadosProgressoRecalculo> progresso = null)
        {
            // Progress reporting is optional. The null-conditional calls skip reporting when no
            // reporter is passed.
            progresso?.Report(new DadosProgressoRecalculo { Processo = "Carregando fila", Mensagem = "Pesquisando movimentos pendentes na fila de estoque..." });

            var fila = await CarregarFilaEstoqueAsync().ConfigureAwait(false);

            progresso?.Report(new DadosProgressoRecalculo{Mensagem = $"Fila carregada: {fila.Count:N0} movimentos encontrados"});

            return Response(fila);
        }

        public async Task<bool> ObterIsEstoqueImportacaoDadosAsync()
        {
            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                // Projects the flag from ConfiguracoesServerApp. FirstOrDefault returns false when
                // the table has no row.
                bool resultado = (await conn.BuscarProjecaoAsync<ConfiguracoesServerApp, bool>(null, x => x.IsEstoqueImportacaoDados, null)
                    .ConfigureAwait(false)).FirstOrDefault();

                return resultado;
            }
        }
        
        private async Task<List<MaterialEstoqueFila>> CarregarFilaEstoqueAsync()
        {
            List<MaterialEstoqueFila> fila;

            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                // Selects entries that are neither marked OK nor processed. Both kardex relations
                // are eager-loaded so they can be read after the connection is disposed.
                fila = await conn
                              .BuscarTodosRegistros<MaterialEstoqueFila>(f => !f.BoolOk && f.DataProcessamento == null)
                              .LoadWith(f => f.MaterialKardexEstoque)
                              .LoadWith(f => f.MaterialKardexCusto)
                              .ToListAsync()
                              .ConfigureAwait(false);
            }

            // Sorts in memory by company, branch, material and kardex date. Ties fall back to the
            // kardex launch time, then the entry's own launch time. Entries with neither time get
            // DateTime.MaxValue, so they come last within their group.
            return fila
                   .OrderBy(f => f.CodigoEmpresa)
                   .ThenBy(f => f.CodigoFilial)
                   .ThenBy(f => f.CodigoMaterial)
                   .ThenBy(f => f.DataMovkardex)
                   .ThenBy(f => f.MaterialKardexEstoque?.DataHoraLancamento ?? f.DataHoraLancamento ?? DateTime.MaxValue)
                   .ToList();
        }
    }
}
