/*
 * Reads orders and their items for tax calculation through ApiEmpresarial, gated by the order
 * configuration of each company and branch. Both status queries join orders to configuration on
 * company and branch codes, so an order counts only when a matching configuration row has the
 * processing flag on. Codes from the pending batch can be passed to ObterItensAsync to load their
 * items.
 */
namespace Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Entities.Enumeradores;
    using Interfaces;
    using LinqToDB;
    using BD;
    using BD.Tabelas;
    using BD.Tabelas.Faturamento.Pedidos;

    public class NovoPedidoRepositorio : AbstractRepositorio<Pedido>, INovoPedidoRepositorio
    {
        public NovoPedidoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public EStatusCalculoImpostoPedidoApiEmpresarial ObterStatusProcessamentoImpostosApiEmpresarial(int codigoPedido)
        {
            var result = Tabela
                .Join(Contexto.ConfiguracoesPedidos, pedido => new {pedido.CodigoEmpresa, pedido.CodigoFilial}, configuracaoPedido => new {configuracaoPedido.CodigoEmpresa, configuracaoPedido.CodigoFilial}, (pedido, configuracaoPedido) => new { pedido, configuracaoPedido })
                .Where(_ => _.pedido.Codigo == codigoPedido && _.configuracaoPedido.IsProcessarImpostosPedidosApiEmpresarialServerApp)
                .Select(_ => _.pedido.StatusCalculoImpostoApiEmpresarial).FirstOrDefault();

            // When no joined row matches, because the order is missing, lacks configuration or has
            // the flag off, the nullable status is null and this returns the enum's zero value.
            return result.GetValueOrDefault();
        }

        public Task<List<Pedido>> ObterRegistrosCalculoImpostoApiEmpresarialAsync()
        {
            // Pending means status NaoProcessado, flag on and at least one item. Ordering by code
            // and taking 50 gives batches lowest codes first.
            var result = Tabela
                .Join(Contexto.ConfiguracoesPedidos, pedido => new {pedido.CodigoEmpresa, pedido.CodigoFilial}, configuracaoPedido => new {configuracaoPedido.CodigoEmpresa, configuracaoPedido.CodigoFilial}, (pedido, configuracaoPedido) => new { pedido, configuracaoPedido })
                .Where(_ => (int) _.pedido.StatusCalculoImpostoApiEmpresarial == (int) EStatusCalculoImpostoPedidoApiEmpresarial.NaoProcessado
                            && _.configuracaoPedido.IsProcessarImpostosPedidosApiEmpresarialServerApp
                            && Contexto.PedidosItens.Any(item => item.CodigoPedido == _.pedido.Codigo))
                .Select(_ => _.pedido)
                .OrderBy(x => x.Codigo)
                .Take(50)
                .ToListAsync();

            return result;
        }

        public Task<List<PedidoItem>> ObterItensAsync(List<int> listaCodigosPedidos)
        {
            // An empty code list matches no items.
            var result = Contexto.PedidosItens
                .Where(x => listaCodigosPedidos.Contains(x.CodigoPedido))
                .ToListAsync();

            return result;
        }

        public Pedido ObterPedidoPorTipoPedido(int tipoPedido)
        {
            // With no ordering, any one order of that type may be returned, or null if none
            // exists.
            return Tabela.FirstOrDefault(x => x.CodigoTipoPedido == tipoPedido);
        }
    }
}
