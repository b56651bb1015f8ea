using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Negocios.Faturamento {
    public partial class StatusGlobalServico {
        /// <summary>
        /// The store platform's order numbers of the e-commerce orders whose order in the ERP is
        /// already invoiced.
        /// </summary>
        private List<long> BuscarCodigosPedidosEcommerceStatusFaturado() {
            return (from ecommerce in _contexto.PedidosDadosEcommerce
                    from pedido in _contexto.Pedidos.Where(x => x.Codigo == ecommerce.CodigoPedido)
                    where pedido.CodigoStatus == (int)EStatusLancamento.Faturado
                    select ecommerce.CodigoPedidoEcommerce).ToList();
        }
    }
}
