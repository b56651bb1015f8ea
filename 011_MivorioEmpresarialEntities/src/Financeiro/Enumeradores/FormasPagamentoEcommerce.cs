/*
 * Numbers payment options in sequence from MercadoPago = 0. The gateway names end at Appmax = 13,
 * and generic payment kinds follow from 14.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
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
        Appmax = 13,
        // Kinds of payment the e-commerce platforms report (Consultas.RetornarFormaPagamentoEcommerce).
        CartaoCredito = 14,
        CartaoDebito = 15,
        Cheque = 16,
        ChequePre = 17,
        DebitoTransferencia = 18,
        /// <summary>
        /// Deposito is an alias of DepositoBancario (10), so Enum.GetName on 10 may return either
        /// name. Because a member after an alias would continue from 11 and collide with GetNet,
        /// Dinheiro is pinned to 19.
        /// </summary>
        Deposito = DepositoBancario,
        Dinheiro = 19,
        EmprestimoFinanceira = 20,
        Outros = 21,
        Efi = 22,
        SemPagamento = 23,
        Voucher = 24
    }
}
