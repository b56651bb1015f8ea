using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    /// <summary>
    /// A service item of an order (TBL_PEDIDOS_SERVICOS), looked up by order and item number.
    /// </summary>
    [Table(Name = "TBL_PEDIDOS_SERVICOS")]
    public class PedidoServicoItem
    {
        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
    }
}
