/*
 * Numbers source kinds from NotaEntrada = 1 up to LancamentoContabel = 99.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum OrigemDesdobramento
    {
        NotaEntrada = 1,
        /// <summary>
        /// Values from here on are implicit and follow NotaEntrada = 1, so inserting a member
        /// shifts every later stored number.
        /// </summary>
        NotaVenda,
        TituloAPagar,
        TituloAReceber,
        LancamentoDiario,
        Transferencia,
        OutraNota,
        OrdemServico,
        Cte,
        BaixaTituloAPagar,
        BaixaTituloAReceber,
        Pdv,
        NotaEntradaItens,
        TituloAPagarParcela,
        TituloAReceberParcela,
        Requisicao,
        OrdemProducaoConsumo,
        OrdemServicoItem,
        OrdemCompra,
        OrdemCompraItem,
        ProjecaoFinanceira,
        VeiculoHoaTrabalhada,
        NotasDeVendaServico,
        LancamentoContabel = 99

    }
}
