/*
 * Lists integration statuses with numeric values 0 to 13, while each Description holds a separate
 * string that, after Nenhum, differs from the value and skips 1, 5, 10 and 12.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Negocios.Faturamento.Enumeradores
{
    public enum StatusEcommerceIntegracao
    {
        [Description("0")]
        Nenhum = 0,
        [Description("2")]
        AguardandoPagamento = 1,
        [Description("3")]
        PagamentoEmAnálise = 2,
        /// <summary>
        /// For example, casting PedidoPago to int gives 3, but reading its Description gives "4".
        /// </summary>
        [Description("4")]
        PedidoPago = 3,
        [Description("6")]
        PagamentoEmDisputa = 4,
        [Description("7")]
        PagamentoDevolvido = 5,
        [Description("8")]
        PedidoCancelado = 6,
        [Description("9")]
        PedidoEfetuado = 7,
        [Description("11")]
        PedidoEnviado = 8,
        [Description("13")]
        PedidoProntoParaRetirada = 9,
        [Description("14")]
        PedidoEntregue = 10,
        [Description("15")]
        PedidoEmSeparação = 11,
        [Description("16")]
        PagamentoEmChargeback = 12,
        [Description("17")]
        EmProdução = 13
    }
}
