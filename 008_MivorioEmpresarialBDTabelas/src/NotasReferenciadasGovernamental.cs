/*
 * Maps TBL_NOTAS_REFERENCIADAS_GOVERNAMENTAL to a linq2db entity that holds a document number, an
 * NF-e key and an origin text for a lancamento.
 */
using Mivorio.Empresarial.BD.Enumeradores;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_REFERENCIADAS_GOVERNAMENTAL")]
    public class NotasReferenciadasGovernamental
    {
        /// <summary>
        /// The key is CD_LANCAMENTO itself, so updates and deletes match rows by lancamento code,
        /// and the caller supplies the value on insert.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string Chave { get; set; }

        [Column(Name = "DS_ORIGEM")]
        public string Origem { get; set; }
    }
}
