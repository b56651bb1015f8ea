using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Estimated and minimum profit of a material and of its subgroup (SEL_MATERIAIS), for the sale price of a purchase.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS")]
    public class DadosMaterialLucroEstimado
    {
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "NR_LUCRO_ESTIMADO")]
        public decimal LucroEstimado { get; set; }

        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
        public decimal LucroMinimoEstimado { get; set; }

        [Column(Name = "NR_LUCRO_ESTIMADO_SUBGRUPO")]
        public decimal LucroEstimadoSubGrupo { get; set; }

        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO_SUBGRUPO")]
        public decimal LucroMinimoEstimadoSubGrupo { get; set; }
    }
}
