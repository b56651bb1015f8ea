using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Installments of an other-services freight bill, one row per installment number.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS_OS")]
    public class TransporteConhecimentoFreteParcelaOutrosServicos : TabelaBase
    {
        /// <summary>
        /// Only CD_CONHECIMENTO is marked as key, so linq2db updates and deletes by it match every
        /// installment of that bill, not one.
        /// </summary>
        [Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true)]
        public int CodigoConhecimento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }

        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string ParcelaExtenso { get; set; }

        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string IntervalosVencimentos { get; set; }

        /// <summary>
        /// CD_ID is mapped as an ordinary column, so inserts must supply it.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
        public string IdTransacaoPagamento { get; set; }
    }
}
