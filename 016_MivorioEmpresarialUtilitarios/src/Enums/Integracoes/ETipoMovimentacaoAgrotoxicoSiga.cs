/*
 * Pesticide movement types as text for SIGA. Values one to eight follow the alphabetical order of
 * the names, not the numbering of EOrigemMovimentacaoAgrotoxicoIntegracao. For example, VendaUso
 * is 8 here, while VendasUso is 9 there. Nenhum is zero with empty text.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Integracoes
{
    public enum ETipoMovimentacaoAgrotoxicoSiga
    {
        [Description("")]
        Nenhum = 0,
        [Description("Ajuste de saldo")]
        AjusteSaldo = 1,
        [Description("Compra")]
        Compra = 2,
        [Description("Devolução")]
        Devolucao = 3,
        [Description("Fabricação")]
        Fabricacao = 4,
        [Description("Furto ou roubo")]
        FurtoRoubo = 5,
        [Description("Recebimento de devolução")]
        RecebimentoDevolucao = 6,
        [Description("Venda para revenda")]
        VendaRevenda = 7,
        [Description("Venda para uso")]
        VendaUso = 8
    }
}
