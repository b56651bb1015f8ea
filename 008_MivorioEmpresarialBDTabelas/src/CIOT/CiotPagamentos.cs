/*
 * LinqToDB mapping for TBL_CIOT_PAGAMENTOS. Each row is a payment entry for a CIOT code and item,
 * naming who is credited and the payment type. It has optional bank account, PIX and installment
 * data.
 */
namespace Mivorio.Empresarial.BD.Tabelas.CIOT
{
    using LinqToDB.Mapping;
    using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
    using System;

    [Table("TBL_CIOT_PAGAMENTOS")]
    public class CiotPagamentos : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of INSERT statements, so the Codigo held by the object is
        /// not written when a row is inserted.
        /// </summary>
        [Column("CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// NotNull marks this and the next three columns as non-nullable in the mapping. The bank,
        /// PIX and installment columns are nullable.
        /// </summary>
        [NotNull]
        [Column("CD_CIOT")]
        public int CodigoCiot { get; set; }

        [NotNull]
        [Column("CD_ITEM")]
        public int CodigoItem { get; set; }

        [NotNull]
        [Column("CD_CREDITADO")]
        public int CodigoCreditado { get; set; }

        [NotNull]
        [Column("NR_TIPO_PAGAMENTO")]
        public ETipoPagamento NumeroTipoPagamento { get; set; }

        [Column("CD_BANCO")]
        public int? CodigoBanco { get; set; }

        [Column("NR_AGENCIA")]
        public int? NumeroAgencia { get; set; }

        [Column("NR_CONTA")]
        public int? NumeroConta { get; set; }

        [Column("DS_CODIGO_PAGAMENTO")]
        public string? CodigoPagamento { get; set; }

        [Column("DS_CHAVE_PIX")]
        public string? ChavePix { get; set; }

        [Column("DS_INDICADOR_PAGAMENTO_PIX")]
        public string? IndicadorPagamentoPix { get; set; }

        [Column("DS_INDICADOR_PAGAMENTO")]
        public EIndicadorPagamento IndicadorPagamento { get; set; }

        [Column("NR_PARCELA")]
        public int? NumeroParcela { get; set; }

        [Column("DT_VENCIMENTO_PARCELA")]
        public DateTime? DataVencimentoParcela { get; set; }

        [Column("VL_PARCELA")]
        public decimal? ValorParcela { get; set; }
    }
}
