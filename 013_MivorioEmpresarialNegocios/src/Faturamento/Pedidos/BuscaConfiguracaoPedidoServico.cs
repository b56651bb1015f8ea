/*
 * Looks up the order configuration for a company and branch by handing both codes to an order
 * repository built over the caller's database context.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pedidos
{
    public class BuscaConfiguracaoPedidoServico
    {
        private readonly PedidoRepositorio _pedidoRepositorio;

        public BuscaConfiguracaoPedidoServico(BancoContexto contexto)
        {
            // Each service instance builds its own repository over the given context.
            _pedidoRepositorio = new PedidoRepositorio(contexto);
        }

        public BD.Tabelas.Faturamento.Pedidos.ConfiguracaoPedido BuscarConfiguracaoPedido(int codigoEmpresa, int codigoFilial)
        {
            // Returns the repository's result as is.
            return _pedidoRepositorio.BuscarConfiguracoesPedidos(codigoEmpresa, codigoFilial);
        }
    }
}
