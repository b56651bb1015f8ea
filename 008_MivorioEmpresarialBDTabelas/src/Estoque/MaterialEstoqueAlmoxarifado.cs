using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO")]
    public class MaterialEstoqueAlmoxarifado
    {
        /// <summary>
        /// CD_ALMOXARIFADO and CD_MATERIAL together form the key, so updates or deletes by key touch
        /// a single material in that warehouse.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO", IsPrimaryKey = true, PrimaryKeyOrder = 0)] public int CodigoAlmoxarifado { get; set; }
        [Column(Name = "CD_MATERIAL", IsPrimaryKey = true, PrimaryKeyOrder = 1)] public int CodigoMaterial { get; set; }
        [Column(Name = "NR_ESTOQUE")] public decimal NumeroEstoque { get; set; }
        [Column(Name = "DT_ULTIMA_COMPRA")] public DateTime DataUltimaCompra { get; set; }
        [Column(Name = "VL_ULTIMA_COMPRA")] public decimal ValorUltimaCompra { get; set; }
        [Column(Name = "VL_CUSTO_MEDIO")] public decimal ValorCustoMedio { get; set; }

        /// <summary>
        /// Not mapped, so it is never read or written by linq2db and must be filled by hand.
        /// </summary>
        public string DescricaoMaterial { get; set; }
    }
}
