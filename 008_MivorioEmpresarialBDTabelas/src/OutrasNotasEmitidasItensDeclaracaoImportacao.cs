/*
 * Maps TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO rows for LinqToDB. Each row stores import
 * declaration data for one item line of a note, keyed by note and item line. The class holds data
 * only.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO")]
    public class OutrasNotasEmitidasItensDeclaracaoImportacao : TabelaBase
    {
        /// <summary>
        /// CD_NOTA and CD_ITEM_NF together form the key, so each item of a note has its own
        /// row.
        /// </summary>
        [Column(Name = "CD_NOTA", IsPrimaryKey = true, PrimaryKeyOrder = 0, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Both key columns are skipped on update. An update locates the row by these two values
        /// and changes only the other columns.
        /// </summary>
        [Column(Name = "CD_ITEM_NF", IsPrimaryKey = true, PrimaryKeyOrder = 1, SkipOnUpdate = true)]
        public int CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Several property names here differ from their columns. CodigoTransferenciaProdutor
        /// carries CD_ITEM, ValorPesoBruto carries NR_DOCUMENTO_DI as a string, DataGeracaoNsu
        /// carries DT_REGISTRO_DI, and DataProtocoloNfeCancelamento carries DS_LOCAL_DESEMBARACO.
        /// Queries must use the property whose Column attribute names the wanted column.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoTransferenciaProdutor { get; set; }

        [Column(Name = "NR_DOCUMENTO_DI")]
        public string ValorPesoBruto { get; set; }

        [Column(Name = "DT_REGISTRO_DI")]
        public DateTime? DataGeracaoNsu { get; set; }

        [Column(Name = "DS_LOCAL_DESEMBARACO")]
        public string DataProtocoloNfeCancelamento { get; set; }

        [Column(Name = "DS_UF_DESEMBARACO")]
        public string UfDesembaraco { get; set; }

        [Column(Name = "DT_DESEMBARACO")]
        public DateTime? DataDesembaraco { get; set; }

        [Column(Name = "CD_EXPORTADOR")]
        public string CodigoExportador { get; set; }

        /// <summary>
        /// NumeroViaTransporteInternacional and NumeroFormaImportacao are non-nullable, so they are
        /// stored as 0 when unset.
        /// </summary>
        [Column(Name = "NR_VIA_TRANSPORTE_INTERNACIONAL")]
        public int NumeroViaTransporteInternacional { get; set; }

        [Column(Name = "VL_ADICIONAL_FRETE_RENOVACAO_MARINHA")]
        public decimal ValorAdicionalFreteRenovacaoMarinha { get; set; }

        [Column(Name = "NR_FORMA_IMPORTACAO")]
        public int NumeroFormaImportacao { get; set; }

        [Column(Name = "CD_ADQUIRENTE_ENCOMENDANTE")]
        public int? CodigoAdquirenteEncomendante { get; set; }

        [Column(Name = "NR_DRAW")]
        public string NumeroDraw { get; set; }

    }
}
