namespace Mivorio.Empresarial.Utilitarios.Enums.Estoque
{
    /// <summary>
    /// Origin of a stock movement as PROCEDURE_CALCULA_ESTOQUE receives it in @CD_ORIGEM: the
    /// codes of Entities' OrigemLancamento/OrigemRecalculo (entries 1 to 5 and 50, exits 41 to 49,
    /// count 100, warehouse transfers 101 and 102 as OrigemRecalculo numbers them).
    /// </summary>
    public enum EOrigemMovimentoEstoque
    {
        NfEntrada = 1,
        Compras = 2,
        OrdemProducaoProdutoProduzido = 4,
        FracionamentoProducaoEntrada = 5,
        NotasFaturamento = 41,
        RequisicaoAlmoxarifado = 42,
        Vendas = 43,
        Pdv = 44,
        OrdemProducaoConsumo = 46,
        FracionamentoProducaoSaida = 47,
        OrdemServicoMateriaPrima = 48,
        NotasFaturamentoServicos = 49,
        DevolucaoAlmoxarifado = 50,
        ContagemEstoque = 100,
        TransferenciaEntradaAlmoxarifado = 101,
        TransferenciaSaidaAlmoxarifado = 102
    }
}
