namespace Mivorio.Empresarial.Entities.PDV
{
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Classe de tabela <see cref="ReducaoZAliquotasIcms"/>.
    /// </summary>
    [Table(Name = "TBL_PDV_REDUCAO_Z_ALIQUOTAS_ICMS")]
    public class ReducaoZAliquotasIcms
    {
        /// <summary>
        /// Pega ou define Codigo.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        /// <summary>
        /// Pega ou define CodigoLancamento.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Pega ou define CodigoItem.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Pega ou define NumeroAliquota.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA")]
        public decimal NumeroAliquota { get; set; }

        /// <summary>
        /// Pega ou define ValorBaseIcms.
        /// </summary>
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        /// <summary>
        /// Pega ou define ValorIcms.
        /// </summary>
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        /// <summary>
        /// Maps TBL_PDV_REDUCAO_Z_ALIQUOTAS_ICMS, one tax rate total per report. No member is
        /// marked IsPrimaryKey, so LINQ to SQL can read rows but cannot track this entity for
        /// update or delete.
        /// </summary>
        [Column(Name = "NR_INDICE_ECF")]
        public int NumeroIndiceEcf { get; set; }

        /// <summary>
        /// Stored as a plain flag. Nothing in this class sets it.
        /// </summary>
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }

        /// <summary>
        /// Kept as a string, so leading zeros or letters in the serial are preserved.
        /// </summary>
        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; }
    }
}
