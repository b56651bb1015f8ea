/*
 * Maps per-branch minimum and maximum stock rows of TBL_MATERIAIS_ESTOQUE_MINIMO_FILIAL for
 * LinqToDB, keyed by a database-generated id, with an association to MaterialEstoque.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_ESTOQUE_MINIMO_FILIAL")]
    public class MaterialEstoqueMinimoFilial : TabelaBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)] public int CodigoId { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "NR_ESTOQUE_MINIMO")] public decimal NumeroEstoqueMinimo { get; set; }
        [Column(Name = "NR_ESTOQUE_MAXIMO")] public decimal NumeroEstoqueMaximo { get; set; }
        /// <summary>
        /// Two pairs of date columns, DT_INICIO/DT_FIM and DT_INICIAL/DT_FINAL, are mapped
        /// separately, and all four are nullable.
        /// </summary>
        [Column(Name = "DT_FIM")] public DateTime? DataFim { get; set; }
        [Column(Name = "DT_INICIO")] public DateTime? DataInicio { get; set; }
        [Column(Name = "NR_QUANTIDADE_VENDA")] public decimal? NumeroQuantidadeVenda { get; set; }
        [Column(Name = "DT_INICIAL")] public DateTime? DataInicial { get; set; }
        [Column(Name = "DT_FINAL")] public DateTime? DataFinal { get; set; }

        /// <summary>
        /// Association to MaterialEstoque on CD_MATERIAL; LinqToDB fills it only when a query loads
        /// it, otherwise it stays null.
        /// </summary>
        [Association(ThisKey = nameof(CodigoMaterial), OtherKey = nameof(MaterialEstoque.CodigoMaterial))] public MaterialEstoque MateriaisEstoque { get; set; }
    }
}
