/*
 * Maps TBL_CIOT_CONTRATANTES rows, each carrying a CIOT code, a contratante code and an item code,
 * all marked NotNull so LinqToDB treats those columns as non-nullable; CD_ID is left to the
 * database on insert.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.CIOT
{
    [Table(Name = "TBL_CIOT_CONTRATANTES")]
    public class CiotContratantes : TabelaBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        [NotNull]
        [Column(Name = "CD_CIOT")]
        public int CodigoCiot { get; set; }
        [NotNull]
        [Column(Name = "CD_CONTRATANTE")]
        public int CodigoContratante { get; set; }
        [NotNull]
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
    }
}
