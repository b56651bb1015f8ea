/*
 * Maps per-lot stock rows of TBL_MATERIAIS_ESTOQUE_LOTES for LinqToDB, keyed by lot and material
 * together.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_ESTOQUE_LOTES")]
    public class MaterialEstoqueLote
    {
        [Column(Name = "CD_LOTE", IsPrimaryKey = true, PrimaryKeyOrder = 0)] public int CodigoLote { get; set; }
        [Column(Name = "CD_MATERIAL", IsPrimaryKey = true, PrimaryKeyOrder = 1)] public int CodigoMaterial { get; set; }
        [Column(Name = "NR_ESTOQUE")] public decimal NumeroEstoque { get; set; }
        /// <summary>
        /// Last purchase date and average cost are nullable, so rows holding NULL in these columns
        /// load with null here.
        /// </summary>
        [Column(Name = "DT_ULTIMA_COMPRA")] public DateTime? DataUltimaCompra { get; set; }
        [Column(Name = "VL_ULTIMA_COMPRA")] public decimal ValorUltimaCompra { get; set; }
        [Column(Name = "VL_CUSTO_MEDIO")] public decimal? ValorCustoMedio { get; set; }
    }
}
