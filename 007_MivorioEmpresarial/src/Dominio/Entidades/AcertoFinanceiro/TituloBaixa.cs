/*
 * One title being written off: the open title's data next to what is paid now, with its own
 * payment form, exchange rate, currency variation and payment totals.
 * AcertoFinanceiroBaixa.Titulos holds a list of these.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class TituloBaixa
	{
        #region Propriedades
        public int CodigoCliente { get; set; } 
        public int CodigoContaContabil { get; set; } 
        public int CodigoContaCorrente { get; set; } 
        public int CodigoConvenio { get; set; } 
        public int CodigoFilial { get; set; }
        /// <summary>
        /// Two separate nullable payment forms, so the title's original form and the one used for
        /// the write-off can differ or be absent.
        /// </summary>
        public int? CodigoFormaPagamento { get; set; } 
        public int? CodigoFormaPagamentoBaixa { get; set; } 
        public int CodigoHistorico { get; set; } 
        public int CodigoItem { get; set; } 
        public int CodigoLancamento { get; set; } 
        public int CodigoMoeda { get; set; } 
        public int? CodigoNotaFaturamento { get; set; }
        public int? CodigoTabelaContabil { get; set; } 
        public DateTime DataVencimento { get; set; }
        public bool GerouRemessa { get; set; } 
        public int NumeroDocumento { get; set; } 
        public int NumeroParcela { get; set; } 
        public int NumeroParcelas { get; set; }
        public string Observacoes { get; set; }
        public decimal ValorCotacao { get; set; } 
        /// <summary>
        /// Starts in lower case, unlike its pair ValorCotacao; any code reading it must use
        /// valorCotacaoBaixa exactly.
        /// </summary>
        public decimal valorCotacaoBaixa { get; set; } 
        public decimal ValorDesconto { get; set; } 
        public decimal ValorJurosMensal { get; set; } 
        public decimal ValorMultaMensal { get; set; } 
        public decimal ValorOutrasDeducoes { get; set; } 
        public decimal ValorOutrosAcrescimos { get; set; } 
        /// <summary>
        /// ValorPagamento and ValorTotalPagamento are both stored; this class computes neither from
        /// interest, fine, discount or currency variation.
        /// </summary>
        public decimal ValorPagamento { get; set; } 
        public decimal ValorParcela { get; set; } 
        public decimal ValorVariacaoMoeda { get; set; }
        public decimal ValorTotalPagamento { get; set; } 
        #endregion
    }
}
