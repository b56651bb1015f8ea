namespace Mivorio.Empresarial.Entities.Financeiro
{
    /// <summary>
    /// One record per payment applied to a single installment of an entry.
    /// </summary>
    public interface ITituloBaixa : IEntidadeBase
    {
        /// <summary>
        /// Obtem ou defino o número da parcela à ser paga.
        /// </summary>
        int NumeroParcela { get; set; }
        /// <summary>
        /// Obtem ou define o código do lançamento da parcela à ser paga.
        /// </summary>
        int CodigoLancamento { get; set; }
        /// <summary>
        /// Obtem ou define o código do lançamento da tabela contabil.
        /// </summary>
        int? CodigoTabelaContabil { get; set; }
        /// <summary>
        /// Obtem ou define o valor de pagamento da parcela.
        /// </summary>
        decimal ValorPagamento { get; set; }
        /// <summary>
        /// Obtem ou define o código de item.
        /// </summary>
        int CodigoItem { get; set; }
        /// <summary>
        /// Obtem ou define o código do caixa.
        /// </summary>
        int? CodigoCaixa { get; set; }
    }
}
