namespace Mivorio.Empresarial.Enumerador
{
    /// <summary>
    /// Several names share a value (2, 4, 5, 6, 7, 9), so single and multiple variants are indistinguishable
    /// once stored and ToString may return either name.
    /// </summary>
    public enum OrigemContabilizacao
    {
        NotaVenda = 1,
        LancamentoDiarioSaida = 2,
        LancamentosDiarios = 2,
        LancamentoDiarioEntrada = 3,
        TransferenciaEntreContasCorrentes = 4,
        TransferenciaContasCorrente = 4,
        ContasPagarBaixa = 5,
        ContasPagarBaixaMultipla = 5,
        BaixaTitulosAPagar = 5,
        ContasReceberBaixa = 6,
        ContasReceberBaixaMultipla = 6,
        BaixaTitulosAReceber = 6,
        ContasReceber = 7,
        TituloTerceiro = 7,
        ContasPagar = 8,
        ContasReceberNotaFaturamento = 9,
        ContasReceberNotaFaturamentoMultipla = 9,
        ConciliacaoFinanceira = 10,
        NotaCompra = 30,
        OutrasNotasEntrada = 31,
        OutrasNotasSaida = 32,
        Requisicao = 51,
        ConhecimentoTransporte = 200,
        OrdemProducao = 201
    }
}
