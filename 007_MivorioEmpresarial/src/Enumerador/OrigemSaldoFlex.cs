/*
 * Six origins numbered 1 to 6; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemSaldoFlex
    {
        LancamentoManual = 1,
        NotaFaturamento = 2,
        Orcamento = 3,
        OrdemServico = 4,
        Pedido = 5,
        PreVenda = 6
    }
}
