namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    /// <summary>
    /// Values are fixed explicitly from 0; new providers must take a new number, never reuse one.
    /// </summary>
    public enum FormasPagamentoEcommerce
    {
        MercadoPago = 0,
        NaEntrega = 1,
        PagSeguro = 2,
        PagHiper = 3,
        PagarMe = 4,
        PayPalPlus = 5,
        PayPalExpress = 6,
        Boleto = 7,
        PayU = 8,
        WireCard = 9,
        DepositoBancario = 10,
        GetNet = 11,
        Pagali = 12,
        Appmax = 13
    }
}
