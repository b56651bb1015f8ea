/*
 * Maps TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA rows. Each row records, in two quantity columns,
 * how much of a purchase-order item one entry posting billed.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table("TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA")]
    public class OrdemCompraItemNotaFiscalEntrada
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]// Identity=true IDENTITY (1, 1) NOT NULL
        public int CodigoId { get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }

        [Column(Name = "CD_LANCAMENTO_ENTRADA")]
        public int CodigoLancamentoEntrada { get; set; }

        /// <summary>
        /// Plain and converted billed quantities are separate decimals; this class does not convert
        /// between them, so callers must fill both.
        /// </summary>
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
