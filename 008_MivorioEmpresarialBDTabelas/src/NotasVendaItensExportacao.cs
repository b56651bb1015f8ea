/*
 * Maps TBL_NOTAS_FATURAMENTO_ITENS_EXPORTACAO rows for LinqToDB. Each row links an invoice item
 * line of a posting to export references and an exported quantity.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_ITENS_EXPORTACAO")]
    public class NotasVendaItensExportacao : TabelaBase
    {
        /// <summary>
        /// The database generates CD_ID, and it is never written on insert or update.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_ITEM_NF")]
        public int CodigoItemNotaFiscal { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// NumeroDeclaracao reads and writes the NR_DRAW column as text.
        /// </summary>
        [Column(Name = "NR_DRAW")]
        public string NumeroDeclaracao { get; set; }

        [Column(Name = "NR_NRE")]
        public string NumeroNre { get; set; }

        [Column(Name = "NR_CHNFE")]
        public string NumeroChNfe { get; set; }

        /// <summary>
        /// The quantity is a decimal, so fractional amounts are kept and an unset value is stored
        /// as 0.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_EXPORTACAO")]
        public decimal NumeroQuantidadeExportacao { get; set; }

    }
}
