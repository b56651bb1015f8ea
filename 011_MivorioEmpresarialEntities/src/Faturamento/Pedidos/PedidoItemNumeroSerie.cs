/*
 * Maps serial-number rows of TBL_PEDIDOS_ITENS_NUMEROS_SERIE for LINQ to SQL. Rows are keyed by
 * the order, item and order-item codes together. Each row also holds the material code and
 * description, the unit, the serial text, a note and the ordered quantity.
 */
using Mivorio.Mapper.Anotacoes;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ITENS_NUMEROS_SERIE")]
    public class PedidoItemNumeroSerie
    {

        #region Propriedades

        /// <summary>
        /// The three IsPrimaryKey columns form a composite key, so two rows count as the same
        /// entity only when all three values match.
        /// </summary>
        [Column(Name = "CD_PEDIDO", IsPrimaryKey = true)]
        [ChaveEstrangeira("TBL_PEDIDOS", "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ITEM_PEDIDO", IsPrimaryKey = true)]
        public int CodigoItemPedido { get; set; }

        /// <summary>
        /// IsDbGenerated and outside the key: the database assigns CD_ID on insert and LINQ to SQL
        /// reads it back, so a value set before the insert is not sent.
        /// </summary>
        [Column(Name = "CD_ID", IsDbGenerated = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Nullable, so a serial row may have no material code.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        [ChaveEstrangeira("TBL_MATERIAIS", "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "DS_NR_SERIE")]
        public string DescricaoNumeroSerie { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }

        [Column(Name = "NR_QUANTIDADE_PEDIDO")]
        public decimal NumeroQuantidadePedido { get; set; }

        #endregion Propriedades

    }
}
