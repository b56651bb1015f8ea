/*
 * Moves one cheque between an incoming and an outgoing current account, with history, branch,
 * entry, document number, notes and amount paid; AcertoFinanceiroBaixa.ChequesMovimentacao
 * collects these.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class ChequeMovimentacao
	{
        #region Propriedades
        public int CodigoContaCorrenteEntrada { get; set; }
        public int CodigoContaCorrenteSaida { get; set; }
        public int CodigoHistorico { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        public int NumeroDocumento { get; set; } 
        public string Observacoes { get; set; } 
        public decimal ValorPagamento { get; set; }
        #endregion
    }
}
