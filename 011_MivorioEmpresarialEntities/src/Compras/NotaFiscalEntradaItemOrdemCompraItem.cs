/*
 * Maps a LINQ to SQL table row linking an entry invoice item to a purchase order item, with a
 * decimal remaining quantity.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Compras
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_ORDEM_COMPRA_ITENS")]
    public class NotaFiscalEntradaItemOrdemCompraItem
    {
        /// <summary>
        /// Only this column is marked IsPrimaryKey, so LINQ to SQL tracks and updates rows by CD_ID
        /// alone.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }

        [Column(Name = "CD_ID_NOTA_ENTRADA_ITEM")]
        public int CodigoEntradaItem { get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }

        [Column(Name = "CD_ID_ORDEM_COMPRA_ITEM")]
        public int CodigoOrdemCompraItem { get; set; }

        [Column(Name = "VL_QUANTIDADE_RESTANTE")]
        public decimal ValorQuantidadeRestante { get; set; }
    }
}
