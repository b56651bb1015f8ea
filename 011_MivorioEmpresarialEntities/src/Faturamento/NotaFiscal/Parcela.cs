namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    /// <summary>
    /// An instalment of an invoice with its payment type, as text ready to be sent (the due date as
    /// dd/MM/yyyy).
    /// </summary>
    public class Parcela
    {
        public int NumeroTipoPagamento { get; set; }
        public string ValorParcela { get; set; }
        public string NumeroParcela { get; set; }
        public string DataVencimento { get; set; }
    }
}
