/*
 * Maps TBL_NOTAS_EMITIDAS_INFORMACOES_IMPORTACAO rows for LinqToDB. Each row holds the declaration
 * number and amounts for one item of a note.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_INFORMACOES_IMPORTACAO")]
    public class OutrasNotasInformacoesImportacao : TabelaBase
    {
        /// <summary>
        /// The key is generated by the database and excluded from inserts and updates.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "NR_DECLARACAO")]
        public string NumeroDeclaracao { get; set; }

        /// <summary>
        /// The three amounts are non-nullable decimals and default to 0 when unset.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_MERCADORIAS")]
        public decimal ValorMercadorias { get; set; }

    }
}
