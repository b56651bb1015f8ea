/*
 * Maps only CD_PEDIDO of TBL_PEDIDOS_SERVICOS_FATURAMENTO, with no key, like the item billing
 * table.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_SERVICOS_FATURAMENTO")]
    public class PedidoServicoFaturamento
    {
        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }
    }
}
