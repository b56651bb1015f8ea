/*
 * Maps one row of TBL_CREDITO_PRESUMIDO_IBS_CBS through LINQ to SQL attributes, keyed by CD_ID.
 * Besides the key, a row holds a separate CodigoCreditoPresumido code, descriptions, flags, one
 * percentage and one validity window for each of CBS and IBS, and user and update stamps.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CREDITO_PRESUMIDO_IBS_CBS")]
    public class CreditoPresumido
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// CodigoCreditoPresumido is an ordinary int column, separate from the Codigo key, so the
        /// mapping lets several rows share it.
        /// </summary>
        [Column(Name ="CD_CREDITO_PRESUMIDO")]
        public int CodigoCreditoPresumido { get; set; }

        [Column(Name ="DS_CREDITO_PRESUMIDO")]
        public string DescricaoCreditoPresumido { get; set; }

        [Column(Name ="DS_LC_REDACAO")]
        public string DescricaoLeiComplementarRedacao { get; set; }

        [Column(Name ="X_APROPRIA_NF")]
        public bool ApropriaNf { get; set; }

        [Column(Name ="X_APROPRIA_EVENTO")]
        public bool ApropriaEvento { get; set; }

        [Column(Name ="X_DEDUZ_CREDITO_PRESUMIDO")]
        public bool DeduzCreditoPresumido { get; set; }

        [Column(Name ="X_CREDITO_PRESUMIDO_CBS")]
        public bool CreditoPresumidoCbs { get; set; }

        [Column(Name ="X_CREDITO_PRESUMIDO_IBS")]
        public bool CreditoPresumidoIbs { get; set; }

        [Column(Name ="NR_PERCENTUAL_CREDITO_PRESUMIDO_CBS")]
        public decimal PercentualCreditoPresumidoCbs { get; set; }

        [Column(Name ="NR_PERCENTUAL_CREDITO_PRESUMIDO_IBS")]
        public decimal PercentualCreditoPresumidoIbs { get; set; }

        /// <summary>
        /// IBS and CBS each have their own nullable start and end dates, so their windows can
        /// differ, and a date check must use the pair that matches the percentage in use.
        /// </summary>
        [Column(Name ="DT_INICIO_VIGENCIA_IBS")]
        public DateTime? DataInicioVigenciaIbs { get; set; }

        [Column(Name ="DT_FIM_VIGENCIA_IBS")]
        public DateTime? DataFimVigenciaIbs { get; set; }

        [Column(Name ="X_CONDICAO_SUSPENSIVA")]
        public bool CondicaoSuspensiva { get; set; }

        [Column(Name = "DT_INICIO_VIGENCIA_CBS")]
        public DateTime? DataInicioVigenciaCbs { get; set; }

        [Column(Name ="DT_FIM_VIGENCIA_CBS")]
        public DateTime? DataFimVigenciaCbs { get; set; }

        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name ="CD_USUARIO_AT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
