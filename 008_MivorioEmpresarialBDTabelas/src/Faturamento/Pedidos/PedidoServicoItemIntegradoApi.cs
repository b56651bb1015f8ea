using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    /// <summary>
    /// A service item of an order that came through the orders API, laid out as PedidoItemIntegradoApi. No file gives the table: its name and columns follow the other API
    /// integration tables (TBL_PEDIDO_ITEM_API, CD_TIPO_PEDIDO_API of TipoPedidoIntegracaoApi).
    /// </summary>
    [Table(Name = "TBL_PEDIDOS_SERVICOS_INTEGRADOS_API")]
    public class PedidoServicoItemIntegradoApi
    {
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_PEDIDO_API")]
        public long CodigoPedidoIntegrado { get; set; }

        [Column(Name = "CD_TIPO_PEDIDO_API")]
        public long? CodigoTipoPedidoIntegrado { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ITEM_API")]
        public int CodigoItemIntegrado { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
    }
}
