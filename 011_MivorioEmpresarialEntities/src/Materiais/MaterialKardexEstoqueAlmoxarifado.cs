/*
 * Maps rows of TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES, the same table MaterialKardexEstoqueLote maps.
 * It reads only the storeroom, material, stock quantity and purchase cost columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES")]
    public class MaterialKardexEstoqueAlmoxarifado
    {
        /// <summary>
        /// No column is marked IsPrimaryKey, so LINQ to SQL can read rows through this type but
        /// will not insert, update or delete them.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Property types match the column types, so database values can be read without conversion.
        /// </summary>
        [Column(Name = "DT_ULTIMA_COMPRA")]
        public DateTime DataUltimaCompra { get; set; }

        [Column(Name = "NR_ESTOQUE")]
        public int Quantidade { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; }

        [Column(Name = "VL_ULTIMA_COMPRA")]
        public decimal ValorUltimaCompra { get; set; }
    }
}
