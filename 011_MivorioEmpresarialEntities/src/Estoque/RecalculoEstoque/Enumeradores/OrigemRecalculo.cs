/*
 * Lists the origins that a stock recalculation runs over. Most members are numbered as in
 * OrigemLancamento, for example 44 for PDV output and 100 for stock counting. Entry and exit codes
 * interleave, so the direction comes from the name and not from a numeric range.
 */
namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.Enumeradores
{
    public enum OrigemRecalculo
    {
        OrdemProducaoEntrada = 4,
        FracionamentoEntrada = 5,
        NotasFaturamentoSaida = 41,
        RequisicoesSaida = 42,
        NotasEmitidasSaida = 43,
        PdvSaida = 44,
        OrdemProducaoSaida = 46,
        FracionamentoSaida = 47,
        OrdemServicoSaida = 48,
        FaturamentoServicos = 49,
        RequisicoesEntrada = 50,
        EstoqueContagem = 100,
        TransferenciaAlmoxarifadoEntrada = 101,
        TransferenciaAlmoxarifadoSaida = 102
    }
}
