/*
 * Recalculates almoxarifado stock for processed queue items whose origin code is 101 or 102. It
 * loads the matching transfer item rows for their launch codes in one query, indexes them by
 * transfer and item code, and runs the almoxarifado stock procedure for each matched queue item,
 * one at a time. A single connection serves both the lookup and every procedure call.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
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
    /// Executa o recálculo no Kardex de almoxarifado servidor de aplicação.
    /// </summary>
    public class ServerAppRecalculoEstoqueKardexAlmoxarifadoServico : AbstractServico, IServerAppRecalculoEstoqueKardexAlmoxarifadoServico, IAutoInjecao
    {
        private readonly IBancoContexto _repositorio;

        public ServerAppRecalculoEstoqueKardexAlmoxarifadoServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        /// <summary>
        /// Calcula o estoque do kardex de almoxarifado para itens que são transferências.
        /// </summary>
        /// <param name="itensProcessados">Itens processados no recálculo de estoque.</param>
        /// <param name="progresso">Callback para reportar o progresso.</param>
        /// <returns>Resposta de sucesso.</returns>
        public async Task<ServicoResposta> AtualizarKardexAlmoxarifadoAsync(List<MaterialEstoqueFila> itensProcessados, IProgress<DadosProgressoRecalculo> progresso = null)
        {
            // Items with any other origin code are ignored; if none remain, success is returned
            // without opening a connection.
            List<MaterialEstoqueFila> itensTransferencia = itensProcessados.Where(f => f.CodigoOrigem == 101 || f.CodigoOrigem == 102).ToList();
            if (itensTransferencia.Count == 0)
                return this.Response();

            progresso?.Report(new DadosProgressoRecalculo()
            {
                Processo = "Kardex Almoxarifado",
                Mensagem = $"Atualizando kardex de almoxarifado para {itensTransferencia.Count} transferências..."
            });

            using (IBancoContexto conn = _repositorio.ObterNovaConexao())
            {
                // Distinct launch codes let a single query fetch the items of all involved
                // transfers.
                List<int> transferenciasIds = itensTransferencia.Select(f => f.CodigoLancamento).Distinct().ToList();

                List<TransferenciaMaterialAlmoxarifadoItens> itensTransferenciaCompleto = await conn
                    .BuscarTodosRegistros<TransferenciaMaterialAlmoxarifadoItens>(x => transferenciasIds.Contains(x.CodigoTransferencia))
                    .ToListAsync().ConfigureAwait(false);

                // The key pairs transfer code with item code, matching the queue's
                // CodigoLancamento and CodigoIdItemLancamento; ToDictionary throws if two rows
                // share a pair.
                Dictionary<(int codTransferencia, int codItem), TransferenciaMaterialAlmoxarifadoItens> itensIndex = itensTransferenciaCompleto.ToDictionary(x => (x.CodigoTransferencia, x.Codigo));

                foreach (MaterialEstoqueFila item in itensTransferencia)
                {
                    // Queue items with no matching transfer item are skipped without any call.
                    if (itensIndex.TryGetValue((item.CodigoLancamento, item.CodigoIdItemLancamento), out TransferenciaMaterialAlmoxarifadoItens itemTransf))
                    {
                        // Since only 101 and 102 pass the filter, 101 takes
                        // CodigoAlmoxarifadoSaida and 102 takes CodigoAlmoxarifadoEntrada.
                        int codigoAlmoxarifado = item.CodigoOrigem == 101 ? itemTransf.CodigoAlmoxarifadoSaida : itemTransf.CodigoAlmoxarifadoEntrada;
                        // A code of zero or less means there is no almoxarifado to recalculate.
                        if (codigoAlmoxarifado > 0)
                        {
                            // Runs once per queue item, so the same almoxarifado and material pair
                            // may be recalculated more than once.
                            await conn.ExecutarComandoAsync($"EXEC SP_CALCULA_ESTOQUE_ALMOXARIFADO {codigoAlmoxarifado}, {item.CodigoMaterial}").ConfigureAwait(false);
                        }
                    }
                }
            }

            return this.Response();
        }
    }
}
