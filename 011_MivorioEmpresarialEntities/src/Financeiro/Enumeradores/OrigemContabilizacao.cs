namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    /// <summary>
    /// Values are explicit and out of order (51 sits before 30); never reuse or renumber them,
    /// since stored records refer to them.
    /// </summary>
    public enum OrigemContabilizacao
    {
        NotaFiscal = 1,
        LancamentoDiarioSaida = 2,
        LancamentoDiarioEntrada = 3,
        TransferenciarContaCorrente = 4,
        ContasPagarBaixa = 5,
        ContasReceberBaixa = 6,
        ContasReceber = 7,
        ContasPagar = 8,
        BaixaContasReceberNotaFaturamento = 9,
        // Origins the Syn integration screen sends that no stored number names (next free values
        // after 10, which the other copy of this enum gives to ConciliacaoFinanceira).
        AcertoCambialContasReceber = 11,
        TabelaRestos = 12,
        LancamentoDiarioOutraEmpresa = 13,
        Requisicao = 51,
        NotaEntrada = 30,
        OutrasNotasEntrada = 31,
        OutrasNotasSaida = 32,
        ImplatacaoSaldoInicial = 99,
        ConhecimentoTransporte = 200,
        OrdemProducao = 201
    }
}
