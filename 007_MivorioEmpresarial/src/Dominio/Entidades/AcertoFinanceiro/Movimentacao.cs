/*
 * One received amount with accounting and current accounts, optional payment form, currency and
 * accounting table, history, notes, exchange rate and a receipt type.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class Movimentacao
	{
        #region Propriedades
        public int CodigoContaContabil { get; set; } 
        public int CodigoContaCorrente { get; set; }
        public int? CodigoFormaPagamento { get; set; }
        public int CodigoHistorico { get; set; }
        public int? CodigoMoeda { get; set; }
        public int? CodigoTabelaContabil { get; set; } 
        public string Observacoes { get; set; }
        /// <summary>
        /// The only property here named in lower case; code reading or mapping it must use tipo
        /// exactly as written.
        /// </summary>
        public Enumerador.TipoAcertoFinanceiroRecebimento tipo { get; set; } 
        public decimal ValorCotacao { get; set; } 
        public decimal ValorRecebido { get; set; } 
        #endregion
    }
}
