/*
 * Billing entry statuses with fixed numbers and uppercase Description labels.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum StatusLancamento
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no member.
        /// </summary>
        [Description("PENDENTE")]
        Pendente = 1,

        [Description("FATURADO")]
        Faturado = 2,

        [Description("PARCIAL")]
        Parcial = 3,

        [Description("CANCELADO")]
        Cancelado = 4,
    }
}
