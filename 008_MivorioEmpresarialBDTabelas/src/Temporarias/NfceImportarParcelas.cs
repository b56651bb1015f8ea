namespace Mivorio.Empresarial.BD.Tabelas.Temporarias
{
    using System;
    using LinqToDB.Mapping;
    /// <summary>
    /// One row per installment of an electronic consumer invoice being imported. Rows are kept
    /// apart by user.
    /// </summary>
    [Table("TMP_NFCE_IMPORTAR_PARCELAS")]
    public class NfceImportarParcelas
    {
        /// <summary>
        /// The database supplies this value, so inserts leave it out. It is not marked as a key.
        /// </summary>
        [Column(Name = "CD_ID", SkipOnInsert = true)]
        public int CodigoId { get; set; }
        /// <summary>
        /// Each user's rows are separated by this value, so per-session reads and clean-ups should
        /// filter on it.
        /// </summary>
        [Column("CD_USUARIO")]
        public int CodigoUsuario { get; set; }
		[Column("DT_VENCIMENTO")]
		public DateTime DataVencimento { get; set; }
		[Column("NR_CHAVE_NFCE")]
		public string NumeroChaveNfce { get; set; }
		[Column("NR_PARCELA")]
		public int NumeroParcela { get; set; }
		/// <summary>
		/// Scale 2 keeps installment values at two decimal places wherever linq2db creates the
		/// column or parameter.
		/// </summary>
		[Column("VL_PARCELA", Scale = 2)]
		public decimal ValorParcela { get; set; }
	}
}
