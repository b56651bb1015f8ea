/*
 * Maps TBL_IMPOSTOS rows through LINQ to SQL attributes. Each row is tied to cdEmpresa and spans
 * from dtInicio to an optional dtFim, and it holds rate columns and minimum-value columns. The key
 * is cdId rather than cdEmpresa, so as far as this mapping goes, cdEmpresa need not be unique
 * across rows.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_IMPOSTOS")]
    public class Impostos
    {
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_TRIBUTACAO")]
        public int cdTributacao { get; set; }

        [Column(Name = "DT_INICIO")]
        public DateTime dtInicio { get; set; }

        /// <summary>
        /// DateTime? lets dtFim stay NULL, whereas dtInicio is a plain DateTime and must hold a
        /// value in every row read.
        /// </summary>
        [Column(Name = "DT_FIM")]
        public DateTime? dtFim { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// Rates in this class mix float, which maps to SQL real, with decimal. C# has no implicit
        /// conversion between the two, so combining prPisLucroReal with prPisRetencao needs an
        /// explicit cast. A float also only approximates a value such as 0.65, which a decimal
        /// holds exactly.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public float alFunrural { get; set; }

        [Column(Name = "PR_PIS_LUCRO_REAL")]
        public float prPisLucroReal { get; set; }

        [Column(Name = "PR_PIS_PRESUMIDO")]
        public float prPisPresumido { get; set; }

        [Column(Name = "PR_PIS_REC")]
        public float prPisRec { get; set; }

        [Column(Name = "PR_PIS_SERVICO")]
        public float prPisServico { get; set; }

        [Column(Name = "PR_COFINS_LUCRO_REAL")]
        public float prCofinsLucroReal { get; set; }

        [Column(Name = "PR_COFINS_PRESUMIDO")]
        public float prCofinsPresumido { get; set; }

        [Column(Name = "PR_COFINS_REC")]
        public float prCofinsRec { get; set; }

        [Column(Name = "PR_COFINS_SERVICO")]
        public float prCofinsServico { get; set; }

        [Column(Name = "PR_INSS_SERVICO")]
        public float prInssServico { get; set; }

        [Column(Name = "PR_IRRF_SERVICO")]
        public float prIrrfServico { get; set; }

        [Column(Name = "PR_CSSL_SERVICO")]
        public float prCsslServico { get; set; }

        [Column(Name = "X_ATIVA")]
        public bool xAtiva { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "VL_MINIMO_RETENCAO")]
        public decimal vlMinimoRetencao { get; set; }

        [Column(Name = "AL_FUNRURAL_PJ")]
        public decimal alFunruralPj { get; set; }

        [Column(Name = "PR_II")]
        public float prIi { get; set; }

        /// <summary>
        /// The key is not marked IsDbGenerated, so on insert LINQ to SQL writes the cdId set on the
        /// object as given.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "PR_PRE_EMPREGO")]
        public float prPreEmprego { get; set; }

        [Column(Name = "PR_ROYALTIE")]
        public decimal prRoyaltie { get; set; }

        [Column(Name = "PR_CREDITO_SIMPLES_NACIONAL")]
        public decimal prCreditoSimplesNacional { get; set; }

        [Column(Name = "NR_BASE_CREDITO_SIMPLES_NACIONAL")]
        public int nrBaseCreditoSimplesNacional { get; set; }

        [Column(Name = "VL_MINIMO_RETENCAO_IRRF")]
        public decimal vlMinimoRetencaoIrrf { get; set; }

        [Column(Name = "VL_MINIMO_RETENCAO_ISS")]
        public decimal vlMinimoRetencaoIss { get; set; }

        [Column(Name = "VL_MINIMO_RETENCAO_INSS")]
        public decimal vlMinimoRetencaoInss { get; set; }

        [Column(Name = "PR_PIS_RETENCAO")]
        public decimal prPisRetencao { get; set; }

        [Column(Name = "PR_COFINS_RETENCAO")]
        public decimal prCofinsRetencao { get; set; }

        /// <summary>
        /// Despite its X_ prefix, this column is an int rather than a bool like xAtiva, so it can
        /// carry any int value and is not limited to two states.
        /// </summary>
        [Column(Name = "X_REGRA_PIS_COFINS_CSLL_CUMULATIVA")]
        public int xRegraPisCofinsCsllCumulativa { get; set; }

        [Column(Name = "VL_MINIMO_RETENCAO_PIS_COFINS_CSLL")]
        public decimal vlMinimoRetencaoPisCofinsCsll { get; set; }
    }
}
