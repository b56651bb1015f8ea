/*
 * ISimp movement kinds: purchase and other incoming notes, sales and other outgoing notes, and
 * production-order entries and exits.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.ISimp.Enumeradores
{
    public enum OperacaoMovimentacao
    {
        NotaDeCompra = 1,
        OutrasNotasEntrada = 2,
        NotaFiscalDeVenda = 3,
        OutrasNotasSaida = 4,
        OrdemProducaoEntrada = 5,
        OrdemProducaoSaida = 6,
    }
}
