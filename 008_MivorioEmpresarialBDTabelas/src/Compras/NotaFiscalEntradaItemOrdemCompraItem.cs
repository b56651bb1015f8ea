/*
 * Maps with LinqToDB one row that links an entry invoice item, by entry and item id, to a purchase
 * order item, by order and item id, holding a remaining quantity.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    using LinqToDB.Mapping;

    [TableAttribute(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_ORDEM_COMPRA_ITENS")]
    public class NotaFiscalEntradaItemOrdemCompraItem
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of generated INSERT statements, so its value comes from
        /// the database.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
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
