/*
 * Maps, through LINQ to SQL attributes, the row that names the default storeroom for a whole
 * material subgroup at one branch of one company.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Default storeroom of a material subgroup at a company branch.
    /// </summary>
    [Table(Name = "TBL_ALMOXARIFADOS_PADRAO_FILIAL_SUBGRUPO")]
    public class AlmoxarifadoPadraoFilialSubgrupoMaterial
    {
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Keyed by subgroup instead of by material, while CD_CODIGO alone stays the primary key.
        /// </summary>
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubgrupo { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }
    }
}
