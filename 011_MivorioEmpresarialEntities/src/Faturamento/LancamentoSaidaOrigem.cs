namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Exit posting origin, numbered from 0; NaoInformado is 9.
    /// </summary>
    public enum LancamentoSaidaOrigem
    {
        NotaVenda = 0,
        NotaEntrada = 1,
        Requisicao = 2,
        Orcamento = 3,
        Fracionamento = 4,
        OrdemProducao = 5,
        Pedido = 6,
        OutrasNotas = 7,
        Pdv = 8,
        NaoInformado = 9,
        // Names other modules use for the same origins.
        NotaFiscal = NotaVenda,
        FracionamentoProducao = Fracionamento,
        Movimentacao = OutrasNotas,
        Nenhum = NaoInformado,
        // Origins with no number of their own above.
        ContasReceber = 10,
        Ajuste = 11,
        EventoDSS = 12,
        Inventario = 13,
        Cte = 14
    }
}
