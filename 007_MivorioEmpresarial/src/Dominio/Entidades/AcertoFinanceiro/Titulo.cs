/*
 * One open title of an entity: branch, entry, agreement and payment form codes, due date, parcel
 * number out of the parcel count, currency and exchange rate, discount, deductions, additions,
 * monthly interest and fine, and balances.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class Titulo
	{
        #region Propriedades
        public int CodigoEntidade { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; } 
        public int CodigoConvenio { get; set; } 
        public int CodigoFormaPagamento { get; set; } 
        /// <summary>
        /// Currency and invoice codes are nullable, so null means none; every other int code just
        /// reads zero when unset.
        /// </summary>
        public int? CodigoMoeda { get; set; } 
        public int? CodigoNotaFaturamento { get; set; }
        public DateTime DataVencimento { get; set; }
        public bool GerouRemessa { get; set; } 
        public int NumeroDocumento { get; set; }
        public int NumeroParcela { get; set; } 
        public int NumeroParcelas { get; set; }
        public decimal ValorCotacao { get; set; } 
        public decimal ValorDesconto { get; set; } 
        public decimal ValorJurosMensal { get; set; } 
        public decimal ValorMultaMensal { get; set; } 
        public decimal ValorOutrasDeducoes { get; set; } 
        public decimal ValorOutrosAcrescimos { get; set; } 
        public decimal ValorParcela { get; set; } 
        /// <summary>
        /// ValorSaldo and ValorSaldoTotal are stored side by side; nothing in this class derives
        /// one from the other.
        /// </summary>
        public decimal ValorSaldo { get; set; } 
        public decimal ValorSaldoTotal { get; set; }
        #endregion
    }
}
