/*
 * Maps TBL_NOTAS_FATURAMENTO_EXPORTACAO rows for LinqToDB. Each row holds export declaration data
 * and amounts for one item of a posting, identified by CD_LANCAMENTO and CD_ITEM.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_EXPORTACAO")]
    public class NotasVendaInformacoesExportacao : TabelaBase
    {
        /// <summary>
        /// The key is skipped on both insert and update, so the database assigns it and it cannot
        /// be changed through this class.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// NR_DECLARACAO is read as a long, which allows declaration numbers beyond the range of an
        /// int.
        /// </summary>
        [Column(Name = "NR_DECLARACAO")]
        public long NumeroDeclaracao { get; set; }

        [Column(Name = "DT_DECLARACAO")]
        public DateTime DataDeclaracao { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_MERCADORIAS")]
        public decimal ValorMercadorias { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

    }
}
