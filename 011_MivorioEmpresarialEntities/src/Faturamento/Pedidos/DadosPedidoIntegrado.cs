/*
 * Pairs an invoice code and an order code with long integrated-order codes and a list of item
 * records; the class has no mapping attributes.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    public class DadosPedidoIntegrado
    {

        public int CodigoNota { get; set; }
        public int CodigoPedido { get; set; }
        public long CodigoPedidoIntegrado { get; set; }
        /// <summary>
        /// Nullable, unlike CodigoPedidoIntegrado.
        /// </summary>
        public long? CodigoTipoPedidoIntegrado { get; set; }
        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public List<DadosPedidoItemIntegrado> Itens { get; set; }

    }
}
