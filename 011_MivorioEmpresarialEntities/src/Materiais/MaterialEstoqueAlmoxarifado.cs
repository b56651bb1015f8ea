using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Stock balance of a material inside a storeroom. The identity key is CD_ALMOXARIFADO together
    /// with CD_MATERIAL, so each material in a storeroom has its own tracked identity.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO")]
    public class MaterialEstoqueAlmoxarifado
    {
        [Column(Name = "CD_ALMOXARIFADO", IsPrimaryKey = true)]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_MATERIAL", IsPrimaryKey = true)]
        public int CodigoMaterial { get; set; }

        [Column(Name = "NR_ESTOQUE")]
        public decimal NumeroEstoque { get; set; }

        [Column(Name = "DT_ULTIMA_COMPRA")]
        public DateTime DataUltimaCompra { get; set; }

        [Column(Name = "VL_ULTIMA_COMPRA")]
        public decimal ValorUltimaCompra { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; }

        /// <summary>
        /// This has no Column attribute, so LINQ to SQL never reads or writes it. Callers fill it
        /// after the query.
        /// </summary>
        public string DescricaoMaterial { get; set; }
    }
}
