/*
 * Maps each addition of an import declaration, with its manufacturer, drawback number, discount,
 * net weight, and the base, rate and amount of II, IPI, COFINS, PIS and antidumping.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_DECLARACAO_IMPORTACAO_ADICOES")]
    public class DeclaracaoImportacaoAdicoes : TabelaBase
    {
        /// <summary>
        /// Skipped on both insert and update, so the ID column is never written through this
        /// mapping. Changing Codigo has no effect on the stored row.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_DECLARACAO")]
        public int CodigoDeclaracao { get; set; }

        [Column(Name = "NR_ADICAO")]
        public int NumeroAdicao { get; set; }

        [Column(Name = "CD_FABRICANTE")]
        public int CodigoFabricante { get; set; }

        [Column(Name = "NR_DRAWBACK")]
        public string NumeroDrawback { get; set; }

        /// <summary>
        /// These values are nullable decimals, so an unset figure is saved as NULL and stays
        /// distinct from zero.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal? ValorDesconto { get; set; }

        [Column(Name = "VL_PESO_LIQUIDO")]
        public decimal? ValorPesoLiquido { get; set; }

        [Column(Name = "VL_BC_II")]
        public decimal? ValorBaseCalculoII { get; set; }

        [Column(Name = "PR_BC_II")]
        public decimal? PercentualBaseCalculoII { get; set; }

        [Column(Name = "VL_II")]
        public decimal? ValorII { get; set; }

        [Column(Name = "VL_BC_IPI")]
        public decimal? ValorBaseCalculoIPI { get; set; }

        [Column(Name = "PR_IPI")]
        public decimal? PercentualIPI { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal? ValorIPI { get; set; }

        [Column(Name = "VL_BC_COFINS")]
        public decimal? ValorBaseCalculoCofins { get; set; }

        [Column(Name = "PR_COFINS")]
        public decimal? PercentualCofins { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal? ValorCofins { get; set; }

        [Column(Name = "VL_BC_PIS")]
        public decimal? ValorBaseCalculoPis { get; set; }

        [Column(Name = "PR_PIS")]
        public decimal? PercentualPis { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal? ValorPis { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        /// <summary>
        /// The three antidumping values are non-nullable decimals. An instance where they are never
        /// set writes 0 instead of NULL, and a NULL read back has no null to land in.
        /// </summary>
        [Column(Name = "VL_BC_ANTIDUMPING")]
        public decimal ValorBaseCalculoAntidumping { get; set; }

        [Column(Name = "PR_ANTIDUMPING")]
        public decimal PercentualAntidumping { get; set; }

        [Column(Name = "VL_ANTIDUMPING")]
        public decimal ValorAntidumping { get; set; }
    }
}
