/*
 * Maps TBL_NOTAS_EMITIDAS_ITENS_EXPORTACAO rows for LinqToDB. Each row links an item line of a
 * note to export references and an exported quantity.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_EXPORTACAO")]
    public class OutrasNotasItensExportacao : TabelaBase
    {
        /// <summary>
        /// CD_ID comes from the database and is never written on insert or update.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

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

        [Column(Name = "NR_QUANTIDADE_EXPORTACAO")]
        public decimal NumeroQuantidadeExportacao { get; set; }

    }
}
