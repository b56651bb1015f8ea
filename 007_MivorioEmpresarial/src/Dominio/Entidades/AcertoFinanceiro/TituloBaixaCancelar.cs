/*
 * Identifies a title write-off to cancel by item, entry and parcel number, with optional links to
 * related entries.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class TituloBaixaCancelar
	{
        #region Propriedades
        public int CodigoItemBaixa { get; set; } 
        public int CodigoLancamento { get; set; } 
        /// <summary>
        /// The two fee entry codes, the invoice code and the reconciliation date are nullable; null
        /// means nothing was recorded.
        /// </summary>
        public int? CodigoLancamentoDiarioTarifaTef { get; set; }
        public int? CodigoLancamentoTituloReceberTarifaTef { get; set; } 
        public int? CodigoNotaFaturamento { get; set; }
        public DateTime? DataConciliacao { get; set; } 
        public int NumeroParcela { get; set; }
        #endregion
    }
}
