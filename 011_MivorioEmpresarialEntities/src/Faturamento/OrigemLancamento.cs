/*
 * Holds two numeric code lists. OrigemLancamento numbers the sources of stock postings, grouped as
 * entries, exits and others. OrigemPagamento numbers where a payment comes from and adds alias
 * names that share values. Both are stored as numbers, so existing values must not change.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public enum OrigemLancamento
    {
        //Entradas
        NfDeEntrada = 1,
        NotasEmitidasEntradas = 2,
        EntradasAgricola = 3,
        EntradasDaOrdemDeProducaoProdutoProduzido = 4,
        EntradasViaFracionamentoDaProducao = 5,
        /// <summary>
        /// Entry and exit codes interleave, with 50 an entry next to exits 41 to 49, so the
        /// direction cannot be read from a numeric range.
        /// </summary>
        RequisicoesEntradas = 50,
        EntradasViaTransferenciaAlmoxarifado = 102,
        /// <summary>
        /// OutrasNotas and Pedidos use 1001 and 1002, above every other code in this enum.
        /// </summary>
        OutrasNotas = 1001,
        Pedidos = 1002,
        //Saídas
        NotasDeFaturamento = 41,
        Requisicoes = 42,
        NotasEmitidasSaidas = 43,
        PdvCuponsItensSaidas = 44,
        SaidasAgricolas = 45,
        SaidasDaOrdemDeProducaoProdutoConsumo = 46,
        SaidasDoFracionamentoDaProducao = 47,
        SaidasOrdemDeServicoMateriaPrima = 48,
        NotasDeFaturamentoServicos = 49,
        SaidasViaTransferenciaAlmoxarifado = 101,
        //Outros
        AjusteDeEstoque = 99,
        ContagemDeEstoque = 100
    }

    /// <summary>
    /// Payment origins numbered 1 to 22 in sequence, followed by aliases.
    /// </summary>
    public enum OrigemPagamento
    {
        NotaFiscal = 1,
        OutrasNotas = 2,
        Pedido = 3,
        Orcamento = 4,
        ContratoCereal = 5,
        OrdemServico = 6,
        PreVenda = 7,
        Entrada = 8,
        Requisicao = 9,
        Pdv = 10,
        ConhecimentoTransporte = 11,
        OrdemProducao = 12,
        LancamentoDiario = 13,
        ContasAPagarBaixa = 14,
        ContasAReceberBaixa = 15,
        ContasAReceber = 16,
        Carne = 17,
        Apontamento = 18,
        AprovacaoApontamento = 19,
        Financeiro = 20,
        Preview = 21,
        PreviewOrcamento = 22,
        // Other names the callers use for the same origins.
        Contrato = ContratoCereal,
        /// <summary>
        /// An alias shares its target's value, so ToString or Enum.GetName may return either name.
        /// A switch also cannot hold separate case labels for pairs such as Venda and NotaFiscal.
        /// </summary>
        NotaCompra = Entrada,
        NotaCompraEntrada = Entrada,
        Cte = ConhecimentoTransporte,
        CTe = ConhecimentoTransporte,
        BaixaTituloReceber = ContasAReceberBaixa,
        ContasAReceberParcela = ContasAReceber,
        Venda = NotaFiscal,
        Faturamento = NotaFiscal,
        NotasFiscais = NotaFiscal,
        LancamentoFiscal = OutrasNotas,
        OutrasNotasEmitidas = OutrasNotas,
        Pedidos = Pedido,
        Orcamentos = Orcamento,
        Nota = NotaFiscal,
        OrcamentoVenda = Orcamento
    }
}
