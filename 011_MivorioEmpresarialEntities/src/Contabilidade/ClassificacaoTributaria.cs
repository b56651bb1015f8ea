/*
 * Maps one row of TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS to an object through LINQ to SQL
 * attributes. Each property carries a Column attribute naming its source column, and CD_ID is the
 * key the DataContext uses to identify the row. The class only holds data: a CST code and a
 * classification code with their descriptions, a validity window, yes/no flags, percentages, and
 * user and update stamps.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS")]
    public class ClassificacaoTributaria
    {
        /// <summary>
        /// Codigo is the only column marked IsPrimaryKey, so the mapping does not make the CST or
        /// classification codes unique.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column(Name ="DS_CST_IBS_CBS")]
        public string DescricaoCstIbsCbs { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA")]
        public string CodigoClassificacaoTributaria { get; set; }

        [Column(Name ="DS_CLASSIFICACAO_TRIBUTARIA")]
        public string DescricaoClassificacaoTributaria { get; set; }

        [Column(Name ="DS_LC")]
        public string DescricaoLeiComplementar { get; set; }

        [Column(Name ="DS_LC_REDACAO")]
        public string DescricaoLeiComplementarRedacao { get; set; }

        /// <summary>
        /// Both validity dates are nullable, so a row may lack either one, and date filters must
        /// handle null on each side.
        /// </summary>
        [Column(Name ="DT_INICIO_VIGENCIA")]
        public DateTime? DataInicioVigencia { get; set; }

        [Column(Name ="DT_FIM_VIGENCIA")]
        public DateTime? DataFimVigencia { get; set; }

        /// <summary>
        /// Each X_ column maps to a non-nullable bool, so a NULL in any of them cannot be
        /// materialized into this type. Property names do not always match their columns:
        /// XTributoRegular reads X_GRUPO_TRIBUTO_REGULAR.
        /// </summary>
        [Column(Name ="X_REDUTOR_BASE_CALCULO")]
        public bool XRedutorBaseCalculo { get; set; }

        [Column(Name ="X_GRUPO_TRIBUTO_REGULAR")]
        public bool XTributoRegular { get; set; }

        [Column(Name ="X_MONOFASICO")]
        public bool XMonofasico { get; set; }

        [Column(Name ="X_MONOFASICO_RETENCAO")]
        public bool XMonofasicoRetencao { get; set; }

        [Column(Name ="X_MONOFASICO_RETIDO")]
        public bool XMonofasicoRetido { get; set; }

        /// <summary>
        /// CBS, state IBS and municipal IBS each have their own decimal reduction percentage, and
        /// the mapping sets no range on any of them.
        /// </summary>
        [Column(Name ="NR_PERCENTUAL_REDUCAO_CBS")]
        public decimal PercentualReducaoCBS { get; set; }

        [Column(Name ="NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL")]
        public decimal PercentualReducaoIBSEstadual { get; set; }

        [Column(Name ="NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL")]
        public decimal PercentualReducaoIBSMunicipal { get; set; }

        [Column(Name ="X_CREDITO_PRESUMIDO")]
        public bool XCreditoPresumido { get; set; }

        [Column(Name ="X_INDICADOR_TRIBUTACAO")]
        public bool XIndicadorTributacao { get; set; }

        [Column(Name ="X_TRANSFERENCIA_CREDITO")]
        public bool XTransferenciaCredito { get; set; }

        [Column(Name ="X_DIFERIMENTO")]
        public bool XDiferimento { get; set; }

        [Column(Name ="X_CREDITO_PRESUMIDO_IBS_ZFM")]
        public bool XCreditoPresumidoIBSZFM { get; set; }

        [Column(Name ="X_AJUSTE_COMPETENCIA")]
        public bool XAjusteCompetencia { get; set; }

        [Column(Name ="X_ESTORNO_CREDITO")]
        public bool XEstornoCredito { get; set; }

        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name ="CD_USUARIO_AT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name ="NR_PERCENTUAL_DIFERIMENTO_IBS")]
        public decimal NumeroPercentualDiferimentoIbs { get; set; }

        [Column(Name ="NR_PERCENTUAL_DIFERIMENTO_CBS")]
        public decimal NumeroPercentualDiferimentoCbs { get; set; }

        /// <summary>
        /// These two string codes form a second CST and classification pair next to the first, and
        /// nothing in the mapping links them to another row.
        /// </summary>
        [Column(Name ="CD_CST_IBS_CBS_REGULAR")]
        public string CodigoCstRegular { get; set; }

        [Column(Name ="CD_CLASSIFICACAO_TRIBUTARIA_REGULAR")]
        public string CodigoClassificacaoTributariaRegular { get; set; }

        [Column(Name ="X_BIO_DIFERENCA")]
        public bool XBioDiferenca { get; set; }
    }
}
