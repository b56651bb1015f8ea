/*
 * Duplicate origins: payable, receivable, and grouped kinds by card, voucher, fuel or entry set,
 * numbered 12 to 21.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public enum OrigemDuplicata
    {
        Pagar = 12,
        Receber = 13,
        AgrupadaCredito = 14,
        AgrupadaDebito = 15,
        AgrupadaAlimentacao = 16,
        AgrupadaRefeicao = 17,
        AgrupadaPresente = 18,
        AgrupadaCombustivel = 19,
        AgrupadaLancamentos = 20,
        AgrupadaLancamentosContasAPagar = 21,
    }
}
