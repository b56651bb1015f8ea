/*
 * LinqToDB mapping for TBL_CEREAIS_SILOS, with one row per silo holding its filial, description
 * and capacity. The CD_SILO key lacks SkipOnInsert, so inserts write the given Codigo.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Cereais
{
    using LinqToDB.Mapping;
    
    [Table("TBL_CEREAIS_SILOS")]
    public class CereaisSilos : TabelaBase
    {
        [Column("CD_SILO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column("DS_SILO")]
        public string DescricaoSilo { get; set; } = null!;

        [Column("NR_CAPACIDADE")]
        public decimal NumeroCapacidade { get; set; }
    }
}
