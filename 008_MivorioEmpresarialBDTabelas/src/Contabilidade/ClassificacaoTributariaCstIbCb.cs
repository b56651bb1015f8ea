/*
 * Maps TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS rows for LinqToDB. Each row pairs a tax
 * classification code with its CST IBS/CBS code, a set of boolean indicators, reduction and
 * deferral percentages and an optional validity window. Unlike most tables here it does not derive
 * from TabelaBase, so it maps its own user and update columns. Every member is a plain mapped
 * property, so any rule linking the flags to the percentages is kept elsewhere.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS")]
    public class ClassificacaoTributariaCstIbCb
    {
        /// <summary>
        /// Each X_ column maps to a non-nullable bool, so these properties have no way to represent
        /// a database NULL.
        /// </summary>
        [Column(Name = "X_AJUSTE_COMPETENCIA")]
        public bool BoolAjusteCompetencia { get; set; }

        [Column(Name = "X_CREDITO_PRESUMIDO")]
        public bool BoolCreditoPresumido { get; set; }

        [Column(Name = "X_CREDITO_PRESUMIDO_IBS_ZFM")]
        public bool BoolCreditoPresumidoIbsZfm { get; set; }

        [Column(Name = "X_DIFERIMENTO")]
        public bool BoolDiferimento { get; set; }

        [Column(Name = "X_ESTORNO_CREDITO")]
        public bool BoolEstornoCredito { get; set; }

        [Column(Name = "X_GRUPO_TRIBUTO_REGULAR")]
        public bool BoolGrupoTributoRegular { get; set; }

        [Column(Name = "X_INDICADOR_TRIBUTACAO")]
        public bool BoolIndicadorTributacao { get; set; }

        [Column(Name = "X_MONOFASICO")]
        public bool BoolMonofasico { get; set; }

        [Column(Name = "X_MONOFASICO_RETENCAO")]
        public bool BoolMonofasicoRetencao { get; set; }

        [Column(Name = "X_MONOFASICO_RETIDO")]
        public bool BoolMonofasicoRetido { get; set; }

        [Column(Name = "X_REDUTOR_BASE_CALCULO")]
        public bool BoolRedutorBaseCalculo { get; set; }

        [Column(Name = "X_TRANSFERENCIA_CREDITO")]
        public bool BoolTransferenciaCredito { get; set; }

        /// <summary>
        /// The main classification and CST codes default to empty strings on new objects, while
        /// their "Regular" counterparts default to null.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA")]
        public string CodigoClassificacaoTributaria { get; set; } = string.Empty;

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_REGULAR")]
        public string CodigoClassificacaoTributariaRegular { get; set; }

        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; } = string.Empty;

        [Column(Name = "CD_CST_IBS_CBS_REGULAR")]
        public string CodigoCstIbsCbsRegular { get; set; }

        /// <summary>
        /// Identity primary key that LinqToDB treats as generated by the database on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Both user columns are nullable, so a row may record no user.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIO_AT")]
        public int? CodigoUsuarioAt { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? DataAtualizacao { get; set; }

        [Column(Name = "DT_FIM_VIGENCIA")]
        public DateTime? DataFimVigencia { get; set; }

        /// <summary>
        /// Both validity bounds are nullable, so either may be absent.
        /// </summary>
        [Column(Name = "DT_INICIO_VIGENCIA")]
        public DateTime? DataInicioVigencia { get; set; }

        [Column(Name = "DS_CLASSIFICACAO_TRIBUTARIA")]
        public string DescricaoClassificacaoTributaria { get; set; } = string.Empty;

        [Column(Name = "DS_CST_IBS_CBS")]
        public string DescricaoCstIbsCbs { get; set; } = string.Empty;

        [Column(Name = "DS_LC")]
        public string DescricaoLc { get; set; }

        [Column(Name = "DS_LC_REDACAO")]
        public string DescricaoLcRedacao { get; set; }

        /// <summary>
        /// Deferral and reduction percentages are kept separately for CBS and IBS, and the IBS
        /// reduction is further split into state and municipal parts. Decimal keeps these rates
        /// free of binary rounding.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL_DIFERIMENTO_CBS")]
        public decimal NumeroPercentualDiferimentoCbs { get; set; }

        [Column(Name = "NR_PERCENTUAL_DIFERIMENTO_IBS")]
        public decimal NumeroPercentualDiferimentoIbs { get; set; }

        [Column(Name = "NR_PERCENTUAL_REDUCAO_CBS")]
        public decimal NumeroPercentualReducaoCbs { get; set; }

        [Column(Name = "NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL")]
        public decimal NumeroPercentualReducaoIbsEstadual { get; set; }

        [Column(Name = "NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL")]
        public decimal NumeroPercentualReducaoIbsMunicipal { get; set; }

        /// <summary>
        /// Mapped like the other X_ flags but named without the Bool prefix.
        /// </summary>
        [Column(Name = "X_BIO_DIFERENCA")]
        public bool XBioDiferenca { get; set; }
    }
}
