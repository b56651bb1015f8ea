/*
 * Maps a row of TBL_CEREAIS_TABELAS_DESCONTOS keyed by CD_TABELA. Each row ties a filial and a
 * material, and optionally a variedade and a desconto code, to grade bounds, a tolerance, and
 * impurity, drying and moisture discount percentages.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    /// <summary>
    /// The brackets are SQL Server identifier quoting, written inside the name that LINQ to SQL
    /// puts into its queries.
    /// </summary>
    [Table(Name = "[TBL_CEREAIS_TABELAS_DESCONTOS]")]
    public class TabelaDesconto
    {
        [Column(Name = "CD_TABELA", IsPrimaryKey = true)]
        public Int32 CodigoTabela { get; set; }
        [Column(Name = "CD_DESCONTO")]
        public Int32? CodigoDesconto { get; set; }
        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public Int32 CodigoMaterial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioat { get; set; }
        [Column(Name = "CD_VARIEDADE")]
        public Int32? CodigoVariedade { get; set; }
        [Column(Name = "NR_GRAU")]
        public Decimal ValorGrau { get; set; }
        [Column(Name = "NR_GRAU_FINAL")]
        public Decimal ValorGrauFinal { get; set; }
        [Column(Name = "NR_PR_DESCONTO_IMPUREZA")]
        public Decimal PercentualDescontoImpureza { get; set; }
        [Column(Name = "NR_PR_DESCONTO_SECAGEM")]
        public Decimal PercentualDescontoSecagem { get; set; }
        [Column(Name = "NR_PR_DESCONTO_UMIDADE")]
        public Decimal PercentualDescontoUmidade { get; set; }
        [Column(Name = "NR_TOLERANCIA")]
        public Decimal ValorTolerancia { get; set; }
        /// <summary>
        /// Nullable, unlike the three required percentage columns above, so a row may leave this
        /// value empty.
        /// </summary>
        [Column(Name = "VL_PERCENTUAL_DESCONTO")]
        public Decimal? PercentualDesconto { get; set; }
        [Column(Name = "DS_DESCONTO")]
        public String DescricaoDesconto { get; set; }

    }
}
