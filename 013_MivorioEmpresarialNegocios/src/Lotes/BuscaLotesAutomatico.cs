/*
 * Picks stock lots of a material for an outgoing entry of a company and branch.
 * BuscaLotesAutomatico loads lots with a positive balance and narrows them by DataEntrada or
 * DataVencimento, according to the billing setting BuscarLoteAutomaticamente. It then deducts
 * quantities already on the order and on pending notes, keeps lots still above zero and returns
 * the first lot's code. EstoqueLoteDisponivel runs the same steps in its constructor for one
 * chosen lot, keeping that lot even without the date and moving it to the front. Both classes read
 * the billing configuration once, in their constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Pedidos;

namespace Mivorio.Empresarial.Negocios.Lotes
{
    public class BuscaLotesAutomatico
    {
        private readonly PedidoRepositorio PedidoRepositorio;
        private readonly LoteRepositorio LoteRepositorio;
        /// <summary>
        /// Read once at construction. Its BuscarLoteAutomaticamente value selects the filter mode
        /// in BuscarEstoqueLoteKardex.
        /// </summary>
        private readonly FaturamentoConfiguracao FaturamentoConfiguracao;
        private readonly LancamentoSaidaOrigem Origem;
        private readonly int CodigoLancamento;

        private readonly int CodigoEmpresa;
        private readonly int CodigoFilial;

        /// <summary>
        /// Each ObterCodigoLoteAutomatico call replaces this with the lots it found for the
        /// material asked.
        /// </summary>
        public IEnumerable<TotalEstoqueKardexLote> TotalEstoqueKardexLotes { get; private set; }
        public int CodigoLote { get; private set; }

        public BuscaLotesAutomatico(int codigoLancamento, LancamentoSaidaOrigem origem, int codigoEmpresa, int codigoFilial)
        {
            CodigoLancamento = codigoLancamento;
            Origem = origem;

            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;

            LoteRepositorio = new LoteRepositorio();
            PedidoRepositorio = new PedidoRepositorio();
            FaturamentoConfiguracao = new FaturamentoRepositorio().ObterConfiguracoesNotasFaturamento(CodigoEmpresa, codigoFilial);
        }

        /// <summary>
        /// Returns the code of the first remaining lot, or 0 rather than null when none remain.
        /// Which lot comes first depends on the order in which the repository returns them.
        /// </summary>
        public int? ObterCodigoLoteAutomatico(int codigoMaterial)
        {
            BuscarEstoqueLoteKardex(codigoMaterial);

            return TotalEstoqueKardexLotes.ToList().Count == 0 ? 0 : TotalEstoqueKardexLotes.First().CodigoLote;
        }

        private void BuscarEstoqueLoteKardex(int codigoMaterial)
        {
            TotalEstoqueKardexLotes = LoteRepositorio.ObterTotalEstoqueLotesSaldoPositivo(codigoMaterial, CodigoEmpresa, CodigoFilial);
            // Keeps the set as loaded, so that a fallback can still choose from it after the date
            // filter has been applied.
            var todosLotes = TotalEstoqueKardexLotes;

            // Mode 0 returns every loaded lot with no deduction of order or pending quantities. A
            // value other than 0, 1 or 2 also leaves the set unchanged.
            if (FaturamentoConfiguracao.BuscarLoteAutomaticamente == 0)
                return;

            if (FaturamentoConfiguracao.BuscarLoteAutomaticamente == 1)
            {
                TotalEstoqueKardexLotes = TotalEstoqueKardexLotes.Where(x => x.DataEntrada.HasValue);

                // Deducts committed quantities first, then keeps lots still above zero. Example: a
                // lot holds 10, this order takes 4 and pending notes take 7; 10 - 4 - 7 = -1, so
                // the lot is dropped.
                var lotes = FiltarLotesEstoquePositivo(CalcularEstoqueLote(TotalEstoqueKardexLotes));

                // The dated lots are used only if at least one survives the deduction; otherwise
                // the fallback below replaces them.
                if (lotes.ToList().Count > 0)
                {
                    TotalEstoqueKardexLotes = lotes;
                    return;
                }
                // Takes the expiry-dated lots without an entry date from the full set.
                TotalEstoqueKardexLotes = todosLotes.Where(x => x.DataVencimento.HasValue && !x.DataEntrada.HasValue);
            }
            else if (FaturamentoConfiguracao.BuscarLoteAutomaticamente == 2)
            {
                // Mode 2 mirrors mode 1 with the dates swapped; the fallback keeps entry-dated lots
                // without an expiry date.
                TotalEstoqueKardexLotes = TotalEstoqueKardexLotes.Where(x => x.DataVencimento.HasValue);

                var lotes = FiltarLotesEstoquePositivo(CalcularEstoqueLote(TotalEstoqueKardexLotes));

                if (lotes.ToList().Count > 0)
                {
                    TotalEstoqueKardexLotes = lotes;
                    return;
                }

                // Like the mode 1 fallback, this set skips both the quantity deduction and the
                // positive-stock filter.
                TotalEstoqueKardexLotes = todosLotes.Where(x => x.DataEntrada.HasValue && !x.DataVencimento.HasValue);
            }
        }

        /// <summary>
        /// Subtracts quantities in place on the matching lot entries and returns the same sequence.
        /// Nothing is deducted when LancamentoValidaEstoque is false for this origin, company and
        /// branch.
        /// </summary>
        private IEnumerable<TotalEstoqueKardexLote> CalcularEstoqueLote(IEnumerable<TotalEstoqueKardexLote> totalEstoqueKardexLotes)
        {
            if (!LoteRepositorio.LancamentoValidaEstoque(Origem, CodigoEmpresa, CodigoFilial))
                return totalEstoqueKardexLotes;

            var itensNota = ObterItensNota();

            // Each order item is matched to a lot by CodigoLote. Items whose lot is not in the set
            // are skipped.
            itensNota.ToList().ForEach(x =>
            {
                var totalEstoqueKardexLote = totalEstoqueKardexLotes.ToList().Find(y => y.CodigoLote == x.CodigoLote);

                if (totalEstoqueKardexLote != null)
                    totalEstoqueKardexLote.Quantidade -= x.Quantidade;
            });
            
            // Pending-note quantities are deducted only for order origins.
            if (Origem != LancamentoSaidaOrigem.Pedido)
                return totalEstoqueKardexLotes;

            var configuracaoPedido = PedidoRepositorio.ObterConfiguracaoPedidos(CodigoEmpresa, CodigoFilial);
            // They are also deducted only when the order setting
            // ValidaEstoqueQuantidadePedidoAnterior is on.
            if (!configuracaoPedido.ValidaEstoqueQuantidadePedidoAnterior)
                return totalEstoqueKardexLotes;

            var itensNotaPendentes = ObterItensNotasPendentes();

            itensNotaPendentes.ToList().ForEach(x =>
            {
                var totalEstoqueKardexLote = totalEstoqueKardexLotes.ToList().Find(y => y.CodigoLote == x.CodigoLote);

                if (totalEstoqueKardexLote != null)
                    totalEstoqueKardexLote.Quantidade -= x.Quantidade;
            });

            return totalEstoqueKardexLotes;
        }

        /// <summary>
        /// Passes a null input through as null. Otherwise it returns a lazy filter of the lots
        /// whose quantity is above zero.
        /// </summary>
        private IEnumerable<TotalEstoqueKardexLote> FiltarLotesEstoquePositivo(IEnumerable<TotalEstoqueKardexLote> totalEstoqueKardexLotes) =>
            totalEstoqueKardexLotes?.Where(x => x.Quantidade > 0);

        /// <summary>
        /// Only order origins get pending items from PedidoRepositorio. This call takes no entry
        /// code.
        /// </summary>
        private IEnumerable<IItemNota> ObterItensNotasPendentes()
        {
            if (Origem == LancamentoSaidaOrigem.Pedido)
                return PedidoRepositorio.ObterItensNotasPendenteAgrupadoPorLote();

            return new List<IItemNota>();
        }

        /// <summary>
        /// Only the Pedido origin loads items, using CodigoLancamento. Every other origin,
        /// including unlisted values, gets an empty list, so only the pending step can deduct
        /// anything for them.
        /// </summary>
        private IEnumerable<IItemNota> ObterItensNota()
        {
            switch (Origem)
            {
                case LancamentoSaidaOrigem.Nenhum:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.NotaFiscal:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.OrdemProducao:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Ajuste:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.EventoDSS:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Inventario:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Pedido:
                    return PedidoRepositorio.ObterItensPedido(CodigoLancamento);
                case LancamentoSaidaOrigem.Cte:
                    return new List<IItemNota>();
                default:
                    return new List<IItemNota>();
            }
        }
    }

    /// <summary>
    /// All work happens in the constructor, and no method recomputes the result. Callers read
    /// TotalEstoqueKardexLotes afterwards.
    /// </summary>
    public class EstoqueLoteDisponivel
    {
        private readonly LoteRepositorio LoteRepositorio;
        private readonly PedidoRepositorio PedidoRepositorio;
        private readonly FaturamentoConfiguracao FaturamentoConfiguracao;
        private readonly int CodigoLancamento;
        private readonly int CodigoLote;
        private readonly int CodigoMaterial;
        private readonly int CodigoEmpresa;
        private readonly int CodigoFilial;
        private readonly LancamentoSaidaOrigem LancamentoOrigem;

        public IEnumerable<TotalEstoqueKardexLote> TotalEstoqueKardexLotes { get; private set; }

        public EstoqueLoteDisponivel(int codigoLancamento, LancamentoSaidaOrigem origem, int codigoMaterial,
                                     int codigoLote, int codigoEmpresa, int codigoFilial)
        {
            CodigoLancamento = codigoLancamento;
            CodigoLote = codigoLote;
            CodigoMaterial = codigoMaterial;

            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;

            LancamentoOrigem = origem;

            LoteRepositorio = new LoteRepositorio();
            PedidoRepositorio = new PedidoRepositorio();
            FaturamentoConfiguracao = new FaturamentoRepositorio().ObterConfiguracoesNotasFaturamento(CodigoEmpresa, codigoFilial);


            // The order of these calls matters. Deduction must run on the loaded set before the
            // positive filter, and the reordering comes last, so the chosen lot is searched for
            // only among lots still above zero.
            BuscarEstoqueLoteKardex();
            CalcularEstoqueLote();
            FiltarLotesEstoquePositivo();
            OrdenarSequenciaLotes();
        }

        private void BuscarEstoqueLoteKardex()
        {
            TotalEstoqueKardexLotes = LoteRepositorio.ObterTotalEstoqueLotesSaldoPositivo(CodigoMaterial, CodigoEmpresa, CodigoFilial);
            if(FaturamentoConfiguracao.BuscarLoteAutomaticamente == 0)
                return;

            // The lot passed as CodigoLote stays in the set even when it lacks the date the mode
            // requires.
            if (FaturamentoConfiguracao.BuscarLoteAutomaticamente == 1)
                TotalEstoqueKardexLotes = TotalEstoqueKardexLotes.Where(x => x.CodigoLote == CodigoLote || x.DataEntrada.HasValue);
            else if (FaturamentoConfiguracao.BuscarLoteAutomaticamente == 2)
                TotalEstoqueKardexLotes = TotalEstoqueKardexLotes.Where(x => x.CodigoLote == CodigoLote || x.DataVencimento.HasValue);
        }

        /// <summary>
        /// Unlike BuscaLotesAutomatico, this deduction also runs in mode 0, because it does not
        /// check BuscarLoteAutomaticamente.
        /// </summary>
        private void CalcularEstoqueLote()
        {
            if (!LoteRepositorio.LancamentoValidaEstoque(LancamentoOrigem, CodigoEmpresa, CodigoFilial))
                return;

            var itensNota = ObterItensNota();

            itensNota.ToList().ForEach(x =>
            {
                var totalEstoqueKardexLote = TotalEstoqueKardexLotes.ToList().Find(y => y.CodigoLote == x.CodigoLote);

                if (totalEstoqueKardexLote != null)
                    totalEstoqueKardexLote.Quantidade -= x.Quantidade;
            });


            if (LancamentoOrigem != LancamentoSaidaOrigem.Pedido)
                return;

            var configuracaoPedido = PedidoRepositorio.ObterConfiguracaoPedidos(CodigoEmpresa, CodigoFilial);
            if (!configuracaoPedido.ValidaEstoqueQuantidadePedidoAnterior)
                return;

            var itensNotaPendentes = ObterItensNotasPendentes();

            itensNotaPendentes.ToList().ForEach(x =>
            {
                var totalEstoqueKardexLote = TotalEstoqueKardexLotes.ToList().Find(y => y.CodigoLote == x.CodigoLote);

                if (totalEstoqueKardexLote != null)
                    totalEstoqueKardexLote.Quantidade -= x.Quantidade;
            });

        }

        private void FiltarLotesEstoquePositivo()
        {
            // The null-conditional leaves a null set as null. A non-null set becomes a lazy filter
            // of lots above zero.
            TotalEstoqueKardexLotes = TotalEstoqueKardexLotes?.Where(x => x.Quantidade > 0);
        }

        /// <summary>
        /// Moves the chosen lot to index 0 and keeps the other lots in their order. If the chosen
        /// lot was filtered out or never present, the set is left untouched. Example: with lots A,
        /// B, C and C chosen, the result is C, A, B.
        /// </summary>
        private void OrdenarSequenciaLotes()
        {

            var LoteSelecionado =
                TotalEstoqueKardexLotes?.ToList().Find(x => x.CodigoLote == CodigoLote);

            if (LoteSelecionado == null)
                return;

            var ListaTotalEstoqueKardexLotesOrdenada = TotalEstoqueKardexLotes.ToList();
            ListaTotalEstoqueKardexLotesOrdenada.Remove(LoteSelecionado);
            ListaTotalEstoqueKardexLotesOrdenada.Insert(0, LoteSelecionado);
            TotalEstoqueKardexLotes = ListaTotalEstoqueKardexLotesOrdenada;
        }

        /// <summary>
        /// This uses the same origin switch as BuscaLotesAutomatico: only Pedido yields order
        /// items, looked up by CodigoLancamento.
        /// </summary>
        private IEnumerable<IItemNota> ObterItensNota()
        {
            switch (LancamentoOrigem)
            {
                case LancamentoSaidaOrigem.Nenhum:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.NotaFiscal:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.OrdemProducao:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Ajuste:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.EventoDSS:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Inventario:
                    return new List<IItemNota>();
                case LancamentoSaidaOrigem.Pedido:
                    return PedidoRepositorio.ObterItensPedido(CodigoLancamento);
                case LancamentoSaidaOrigem.Cte:
                    return new List<IItemNota>();
                default:
                    return new List<IItemNota>();
            }
        }

        /// <summary>
        /// Non-order origins get an empty list, so only order origins have pending quantities
        /// deducted.
        /// </summary>
        private IEnumerable<IItemNota> ObterItensNotasPendentes()
        {
            if (LancamentoOrigem == LancamentoSaidaOrigem.Pedido)
                return PedidoRepositorio.ObterItensNotasPendenteAgrupadoPorLote();

            return new List<IItemNota>();
        }
    }
}
