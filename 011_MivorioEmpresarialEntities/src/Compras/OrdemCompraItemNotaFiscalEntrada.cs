/*
 * Links a purchase order to an entry launch per material and item in
 * TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA. Each row records the invoiced quantity and the
 * converted invoiced quantity as decimals. A separate CD_ID key lets the same order and launch
 * pair appear on several rows.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Compras
{
    [Table(Name = "TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA")]
    public class OrdemCompraItemNotaFiscalEntrada
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }

        [Column(Name = "CD_LANCAMENTO_ENTRADA")]
        public int CodigoLancamentoEntrada { get; set; }

        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal NumeroQuantidadeFaturada { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONVERTIDA_FATURADA")]
        public decimal NumeroQuantidadeConvertidaFaturada { get; set; }
    }
}
