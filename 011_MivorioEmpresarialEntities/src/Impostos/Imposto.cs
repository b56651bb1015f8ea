using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Impostos
{
    /// <summary>
    /// Tax settings per company, one row per CodigoEmpresa. It holds rural contribution rates
    /// (Funrural, split into individual and company, plus Senar), royalty, and PIS, COFINS, IRRF
    /// and CSLL percentages. The PIS and COFINS rates come for the real-profit regime, the
    /// presumed-profit regime and retention. There are also Simples Nacional credit percentages for
    /// general, industry and transport use. AliquotaRoyaltie is an int, so it cannot hold a
    /// fractional percentage, unlike the decimal rates. PeriodoCumulativo is stored as the enum's
    /// integer, so its members must keep their values. ValorMinimoRetencaoPisCofinsCSLL is the
    /// minimum amount below which PIS, COFINS and CSLL retention does not apply.
    /// RegraPisCofinsCsllCumulativa and CodigoTributacao are plain ints whose meanings are set
    /// outside this class. The audit columns (user, updating user, creation and update dates)
    /// follow the same pattern as the other mapped entities.
    /// </summary>
    [Table(Name = "TBL_IMPOSTOS")]
    public class Imposto : IEntidadeBase
    {
        /// <summary>
        /// Código
        /// </summary>
        [Column(IsPrimaryKey = true, Name = "CD_ID")]
        public int Codigo { get; set; }

        /// <summary>
        /// CD_EMPRESA
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// AL_FUNRURAL
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrural { get; set; }

        /// <summary>
        /// AL_SENAR
        /// </summary>
        [Column(Name = "AL_SENAR")]
        public decimal AliquotaSenar { get; set; }

        /// <summary>
        /// PR_ROYALTIE
        /// </summary>
        [Column(Name = "PR_ROYALTIE")]
        public int AliquotaRoyaltie { get; set; }

        /// <summary>
        /// NR_PERIODO_CUMULATIVO_RETENCAO - Período de Cumulatividade de Impostos Retidos
        /// </summary>
        [Column(Name = "NR_PERIODO_CUMULATIVO_RETENCAO")]
        public PeriodoCumulativo PeriodoCumulativo { get; set; }

        /// <summary>
        /// CD_USUARIO
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// CD_USUARIOAT - Código do usuário que atualizou o registro
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// DT_CADASTRO - Data do registro cadastrado em
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        /// <summary>
        /// DT_ATUALIZACAO - Data de atualização
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// CD_TRIBUTACAO
        /// </summary>
        [Column(Name = "CD_TRIBUTACAO")]
        public int CodigoTributacao { get; set; }
        
        /// <summary>
        /// PR_COFINS_LUCRO_REAL
        /// </summary>
        [Column(Name = "PR_COFINS_LUCRO_REAL")]
        public decimal PercentualCofinsLucroReal { get; set; }

        /// <summary>
        /// PR_PIS_LUCRO_REAL
        /// </summary>
        [Column(Name = "PR_PIS_LUCRO_REAL")]
        public decimal PercentualPisLucroReal { get; set; }

        /// <summary>
        /// PR_COFINS_PRESUMIDO
        /// </summary>
        [Column(Name = "PR_COFINS_PRESUMIDO")]
        public decimal PercentualCofinsPresumido { get; set; }

        /// <summary>
        /// PR_PIS_PRESUMIDO
        /// </summary>
        [Column(Name = "PR_PIS_PRESUMIDO")]
        public decimal PercentualPisPresumido { get; set; }

        /// <summary>
        /// PR_PIS_RETENCAO
        /// </summary>
        [Column(Name = "PR_PIS_RETENCAO")]
        public decimal PercentualPisRetencao { get; set; }

        /// <summary>
        /// PR_COFINS_RETENCAO
        /// </summary>
        [Column(Name = "PR_COFINS_RETENCAO")]
        public decimal PercentualCofinsRetencao { get; set; }

        /// <summary>
        /// AL_FUNRURAL_PJ - Alíquota Funrural para pessoa jurídica
        /// </summary>
        [Column(Name = "AL_FUNRURAL_PJ")]
        public decimal AliquotaFunruralPj { get; set; }

        /// <summary>
        /// X_REGRA_PIS_COFINS_CSLL_CUMULATIVA
        /// </summary>
        [Column(Name = "X_REGRA_PIS_COFINS_CSLL_CUMULATIVA")]
        public int RegraPisCofinsCsllCumulativa { get; set; }

        /// <summary>
        /// PR_IRRF_NOTA_FISCAL
        /// </summary>
        [Column(Name = "PR_IRRF_NOTA_FISCAL")]
        public decimal PercentualIRRFNotaFiscal { get; set; }

        /// <summary>
        /// PR_IRRF_SERVICO
        /// </summary>
        [Column(Name = "PR_IRRF_SERVICO")]
        public decimal PercentualIRRFServico { get; set; }

        /// <summary>
        /// PR_CSSL_SERVICO
        /// </summary>
        [Column(Name = "PR_CSSL_SERVICO")]
        public decimal PercentualCSSLServico { get; set; }

        /// <summary>
        /// PR_CREDITO_SIMPLES_NACIONAL
        /// </summary>
        [Column(Name = "PR_CREDITO_SIMPLES_NACIONAL")]
        public decimal PercentualCreditoSimplesNacional { get; set; }

        /// <summary>
        /// PR_CREDITO_SIMPLES_NACIONAL_INDUSTRIA
        /// </summary>
        [Column(Name = "PR_CREDITO_SIMPLES_NACIONAL_INDUSTRIA")]
        public decimal PercentualCreditoSimplesNacionalIndustria { get; set; }

        /// <summary>
        /// PR_CREDITO_SIMPLES_NACIONAL_TRANSPORTE
        /// </summary>
        [Column(Name = "PR_CREDITO_SIMPLES_NACIONAL_TRANSPORTE")]
        public decimal PercentualCreditoSimplesNacionalTransporte { get; set; }
        
        /// <summary>
        /// VL_MINIMO_RETENCAO_PIS_COFINS_CSLL
        /// </summary>
        [Column(Name = "VL_MINIMO_RETENCAO_PIS_COFINS_CSLL")]
        public decimal ValorMinimoRetencaoPisCofinsCSLL { get; set; }
    }
}
