namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    /// <summary>
    /// Codes are not contiguous; gaps at 6–9 and 14 must stay, since the numbers are stored and
    /// exchanged as they stand.
    /// </summary>
    public enum ETipoPagamentoTefNfe
    {
        Dinheiro = 1,

        Cheque = 2,

        CartaoDeCredito = 3,

        CartaoDeDebito = 4,

        CreditoLoja = 5,

        ValeAlimentacao = 10,

        ValeRefeicao = 11,

        ValePresente = 12,

        ValeCombustivel = 13,

        BoletoBancario = 15,

        DepositoBancario = 16,

        Pix = 17,

        TransferenciaBancaria = 18,

        ProgramaFidelidade = 19,

        // Sicoob payment, which the payments screen keeps editable after finalising (no stored
        // number known; the next free value).
        Sicoob = 20,

        SemPagamento = 90,

        Outros = 99,
    }
}
