/*
 * Names the origin of a pesticide stock movement, either an incoming or outgoing note or a
 * stock-count adjustment. The Description gives the direction and the kind. Nenhum is zero with
 * empty text. Values one to nine each carry two names, which share one number, so casts and
 * comparisons treat them as equal. Enum.GetNames lists all twenty names.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Integracoes
{
    public enum EOrigemMovimentacaoAgrotoxicoIntegracao
    {
        [Description("")]
        Nenhum = 0,
        [Description("Entrada / Compra")]
        CompraNotaEntrada = 1,
        [Description("Saída / Devolução")]
        DevolucaoNotaEmitida = 2,
        [Description("Entrada / Transferência")]
        TransferenciaNotaEntrada = 3,
        [Description("Saída / Venda")]
        VendaNotaFaturamento = 4,
        [Description("Saída / Transferência")]
        TransferenciaNotaEmitida = 5,
        [Description("Entrada / Devolução")]
        DevolucaoNotaFaturamento = 6,
        [Description("Entrada / Acerto")]
        AcertoEntradaContagemEstoque = 7,
        [Description("Saída / Acerto")]
        AcertoSaidaContagemEstoque = 8,
        [Description("Saída / Uso")]
        VendaUsoNotaEmitida = 9,
        // Names the integration filters use for the same origins.
        NaoDefinida = Nenhum,
        /// <summary>
        /// These aliases carry no Description of their own, so reflection on an alias field finds
        /// no attribute. Which of a value's two names ToString returns is not fixed.
        /// </summary>
        Compras = CompraNotaEntrada,
        DevolucoesSaida = DevolucaoNotaEmitida,
        TransferenciasEntrada = TransferenciaNotaEntrada,
        Vendas = VendaNotaFaturamento,
        TransferenciasSaida = TransferenciaNotaEmitida,
        DevolucoesEntrada = DevolucaoNotaFaturamento,
        AcertoEntrada = AcertoEntradaContagemEstoque,
        AcertoSaida = AcertoSaidaContagemEstoque,
        VendasUso = VendaUsoNotaEmitida
    }
}
