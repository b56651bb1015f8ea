/*
 * Links an order item to its identifier on an external API platform in TBL_PEDIDO_ITEM_API.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDO_ITEM_API")]
    public class PedidoItemIntegracaoApi
    {
        /// <summary>
        /// Skipped on insert and update, so the database generates CD_ID and this entity never
        /// changes it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Id { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_ID_ITEM")]
        public int CodigoIdItem { get; set; }

        [Column(Name = "CD_ID_ITEM_API")]
        public int CodigoIdItemApi { get; set; }

        /// <summary>
        /// Nullable enum: NULL when no platform is recorded.
        /// </summary>
        [Column(Name = "NR_PLATAFORMA_INTEGRACAO")]
        public ETipoPlataformaIntegracao? NumeroPlataformaIntegracao { get; set; }

        /// <summary>
        /// Joins CodigoIdItem to PedidoItem.CodigoId; populated only when a query loads or
        /// traverses it.
        /// </summary>
        [Association(ThisKey = "CodigoIdItem", OtherKey = "CodigoId")]
        public PedidoItem AssociationPedidoItem { get; set; }
    }
}
