/*
 * Maps TBL_MATERIAIS_ESTOQUE_LOTES through LINQ to SQL; lot and material codes together form the
 * key, so a lot code alone need not be unique.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
     [Table(Name = "TBL_MATERIAIS_ESTOQUE_LOTES")]
     public class MateriaisLote
     {
        [Column(IsPrimaryKey = true, Name = "CD_LOTE")]
        public int Codigo { get; set; }
        [Column(IsPrimaryKey = true, Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
    }

}
