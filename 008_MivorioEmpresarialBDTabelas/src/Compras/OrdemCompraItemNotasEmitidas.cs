/*
 * Maps TBL_COMPRAS_ORDEM_COMPRA_ITENS_NOTAS_EMITIDAS rows, with the same shape as
 * OrdemCompraItemNotaFiscalEntrada, recording billed quantities of purchase-order items against
 * notes.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table("TBL_COMPRAS_ORDEM_COMPRA_ITENS_NOTAS_EMITIDAS")]
    public class OrdemCompraItemNotasEmitidas
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]// Identity=true IDENTITY (1, 1) NOT NULL
        public int CodigoId { get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }

        /// <summary>
        /// Column CD_NOTA is exposed as CodigoLancamento, so LINQ queries use the property name
        /// while LinqToDB writes CD_NOTA in the SQL.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal NumeroQuantidadeFaturada { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONVERTIDA_FATURADA")]
        public decimal NumeroQuantidadeFaturadaConvertida { get; set; }

    }
}
