/*
 * Payment methods numbered 0 to 5; their display names come from the Display attribute's Name, not
 * from Description as in the other enums here.
 */
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Utilitarios.Enums.CIOT
{
    public enum ETipoPagamento
    {
        [Display(Name = "IP (cartão pré-pago)")]
        IPCartaoPrePago = 0,

        [Display(Name = "Conta Corrente")]
        ContaCorrente = 1,

        [Display(Name = "Conta Poupança")]
        ContaPoupanca = 2,

        [Display(Name = "Conta Pagamento")]
        ContaPagamento = 3,

        [Display(Name = "Outros")]
        Outros = 4,

        [Display(Name = "Pix")]
        Pix = 5
    }
}
