/*
 * Values run 1 to 22 without gaps, then jump to 99 for LancamentosContabeis. BaixaTitulosPagar and
 * BaixaTitulosAPagar share 10, and BaixaTitulosReceber and BaixaTitulosAReceber share 11. Each
 * pair is therefore one stored value, and ToString may return either name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemDesdobramentoCusto
    {
        NotasEntrada = 1,
        NotasVenda = 2,
        TitulosPagar = 3,
        TitulosReceber = 4,
        LancamentosDiarios = 5,
        Transferencias = 6,
        OutrasNotas = 7,
        OrdemServico = 8,
        CTe = 9,
        BaixaTitulosPagar = 10,
        BaixaTitulosAPagar = 10,
        BaixaTitulosReceber = 11,
        BaixaTitulosAReceber = 11,
        PDV = 12,
        ItensNotasEntradas = 13,
        ParcelasTitulosPagar = 14,
        ParcelasTitulosReceber = 15,
        Requisicao = 16,
        ConsumoOrdemProducao = 17,
        ItensOrdemServico = 18,
        OrdemCompra = 19,
        OrdemCompraItens = 20,
        ProjecaoFinanceira = 21,
        VeiculosHorasTrabalhadas = 22,
        LancamentosContabeis = 99
    }
}
