/*
 * Maps TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS_OS to a linq2db entity with one row per
 * installment of a conhecimento. Each row holds a due date, an amount, the amount written out,
 * due-date intervals and a payment transaction id.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS_OS")]
    public class TransporteConhecimentoFreteParcelaOutrosServicos : TabelaBase
    {
        /// <summary>
        /// CD_CONHECIMENTO and NR_PARCELA together form the key, so linq2db updates and deletes
        /// match a single installment of the bill.
        /// </summary>
        [Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public int CodigoConhecimento { get; set; }

        [Column(Name = "NR_PARCELA", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }

        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string ParcelaExtenso { get; set; }

        /// <summary>
        /// The due-date intervals are kept together as one string rather than as separate rows.
        /// </summary>
        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string IntervalosVencimentos { get; set; }

        /// <summary>
        /// CD_ID is an ordinary column here and not part of the key, so it is written on both
        /// insert and update like any other value.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
        public string IdTransacaoPagamento { get; set; }
    }
}
