/*
 * Maps a promotional value row of TBL_MATERIAIS_PROMOCAO: a material with a start date, an end
 * date and a value. CD_ID carries no IsPrimaryKey flag, so LINQ to SQL treats this type as
 * read-only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_PROMOCAO")]
    public class MaterialPromocao
    {
        [Column(Name = "CD_ID")]
        public int CodigoMaterialPromocao { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DT_INICIO")]
        public DateTime DataInicio { get; set; }

        [Column(Name = "DT_FIM")]
        public DateTime DataFim { get; set; }

        [Column(Name = "VL_PROMOCIONAL")]
        public decimal ValorPromocional { get; set; }
    }
}
