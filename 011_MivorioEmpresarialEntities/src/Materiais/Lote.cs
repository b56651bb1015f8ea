using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// A lot (batch) of materials, read by its code.
    /// </summary>
    [Table(Name = "TBL_LOTES")]
    public class Lote
    {
        [Column(Name = "CD_LOTE", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_LOTE")]
        public string Descricao { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
    }
}
