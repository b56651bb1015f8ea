/*
 * Maps TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_ORDEM_COMPRA rows. Each row links an entry invoice to
 * a purchase-order item, with its supplier, material and quantity.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table("TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_ORDEM_COMPRA")]
    public class NotaFiscalEntradaItemOrdemCompra
    {
        /// <summary>
        /// Because it is marked identity, LinqToDB leaves it out of inserts and the database
        /// assigns the value.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]// Identity=true IDENTITY (1, 1) NOT NULL
        public int CodigoId { get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }

        [Column(Name = "CD_NOTA_ENTRADA")]
        public int CodigoNotaEntrada { get; set; }

        [Column(Name = "CD_ITEM_ORDEM_COMPRA")]
        public int CodigoItemOrdemCompra { get; set; }

        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// This is the only nullable column; the int codes above are written as 0, not NULL, when
        /// left unset.
        /// </summary>
        [Column(Name = "CD_NOTA_EMPRESARIAL")]
        public int? CodigoNotaEmpresarial { get; set; }
    }
}
