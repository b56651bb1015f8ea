/*
 * Maps TBL_NOTAS_EMITIDAS_DOCUMENTOS_IMPORTADOS to a linq2db entity that pairs a nota and item
 * with the lancamento and item they came from.
 */
using Mivorio.Empresarial.BD.Enumeradores;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_DOCUMENTOS_IMPORTADOS")]
    public class OutrasNotasDocumentosImportados : TabelaBase
    {
        /// <summary>
        /// CD_ID is an identity key excluded from both INSERT and UPDATE, so Codigo is only ever
        /// read back from the database, never written by linq2db.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true, IsIdentity = true)] 
        public int Codigo { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int CodigoLancamentoOrigem { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ITEM_ORIGEM")]
        public int CodigoItemOrigem { get; set; }
    }
}
