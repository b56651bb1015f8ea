/*
 * Maps the document library table, with each row holding a whole file as a byte array alongside
 * its description, form name, notes and folder code.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_BIBLIOTECA_DOCUMENTOS")]
    public class BibliotecaDocumentos : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ARQUIVO out of INSERT statements, so any value set here before
        /// inserting is not written.
        /// </summary>
        [Column(Name = "CD_ARQUIVO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_REFERENCIA")]
        public int CodigoReferencia { get; set; }

        [Column(Name = "DS_ARQUIVO")]
        public string DescricaoArquivo { get; set; }

        [Column(Name = "DS_FORM")]
        public string FormularioTela { get; set; }

        [Column(Name = "DS_EXTENSAO_ARQUIVO")]
        public string DataHoraEmissao { get; set; }

        /// <summary>
        /// The whole file content is loaded into memory with the row.
        /// </summary>
        [Column(Name = "IM_ARQUIVO")]
        public Byte[] ArquivoByte { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_PASTA")]
        public int CodigoPasta { get; set; }
    }
}
