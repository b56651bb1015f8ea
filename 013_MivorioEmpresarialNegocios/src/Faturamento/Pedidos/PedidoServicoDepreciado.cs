/*
 * Wraps a PedidoRepositorio built on a BancoContexto and passes through its order-configuration
 * lookup per company and branch.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pedidos
{
    public class PedidoServicoDepreciado
    {
        private readonly PedidoRepositorio _pedidoRepositorio;

        public PedidoServicoDepreciado(BancoContexto contexto)
        {
            _pedidoRepositorio = new PedidoRepositorio(contexto);
        }

        /// <summary>
        /// The fully qualified return type picks the ConfiguracaoPedido table class under
        /// BD.Tabelas.
        /// </summary>
        public BD.Tabelas.Faturamento.Pedidos.ConfiguracaoPedido BuscarConfiguracaoPedido(int codigoEmpresa, int codigoFilial)
        {
            return _pedidoRepositorio.BuscarConfiguracoesPedidos(codigoEmpresa, codigoFilial);
        }
    }
}
