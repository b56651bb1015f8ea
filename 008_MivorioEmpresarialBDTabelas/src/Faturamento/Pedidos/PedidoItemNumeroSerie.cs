/*
 * Maps serial numbers recorded for order items in TBL_PEDIDOS_ITENS_NUMEROS_SERIE.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ITENS_NUMEROS_SERIE")]
    public class PedidoItemNumeroSerie : TabelaBase
    {
        /// <summary>
        /// CD_PEDIDO, CD_ITEM and CD_ITEM_PEDIDO together form the composite key, so an update or
        /// delete must match all three.
        /// </summary>
        [Column(Name = "CD_PEDIDO", IsPrimaryKey = true)]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ITEM_PEDIDO", IsPrimaryKey = true)]
        public int CodigoItemPedido { get; set; }

        /// <summary>
        /// Identity generated by the database and left out of inserts, yet not part of the key.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "NR_QUANTIDADE_PEDIDO")]
        public decimal NumeroQuantidadePedido { get; set; }

        /// <summary>
        /// Defaults to an empty string, so a new row writes '' instead of NULL when no serial is
        /// set.
        /// </summary>
        [Column(Name = "DS_NR_SERIE")]
        public string NumeroDsSerie { get; set; } = "";
    }
}
