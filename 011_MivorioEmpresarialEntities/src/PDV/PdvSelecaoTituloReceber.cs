/*
 * Maps rows of TMP_FINANCEIRO_BAIXA_SELECAO, a selection of receivable installments with interest,
 * fine, received, discount and balance amounts per row. Unlike the PDV tables, it does not
 * implement IEntidadeBase, and every column except the key is nullable.
 */
namespace Mivorio.Empresarial.Entities.PDV
{
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Classe de <see cref="PdvSelecaoTituloReceber"/>.
    /// </summary>
    [Table(Name = "TMP_FINANCEIRO_BAIXA_SELECAO")]
    public class PdvSelecaoTituloReceber
    {
        /// <summary>
        /// Pega ou define CodigoId.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario { get; set; }

        /// <summary>
        /// The installment id and launch code are both nullable, so a row can be stored without
        /// either link.
        /// </summary>
        [Column(Name = "CD_ID_PARCELA")]
        public int? CodigoIdParcela { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int? CodigoLancamento { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int? NumeroParcela { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int? CodigoCliente { get; set; }

        [Column(Name = "VL_JURO")]
        public decimal? ValorJuro { get; set; }

        [Column(Name = "VL_MULTA")]
        public decimal? ValorMulta { get; set; }

        /// <summary>
        /// Amounts are decimal?, so a missing value reads as null, not 0; in C# null + 5 gives
        /// null, so sums need explicit handling.
        /// </summary>
        [Column(Name = "VL_RECEBIDO")]
        public decimal? ValorRecebido { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal? ValorDesconto { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal? ValorSaldo { get; set; }
    }
}
