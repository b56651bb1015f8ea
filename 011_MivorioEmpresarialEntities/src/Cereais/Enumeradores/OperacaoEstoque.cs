/*
 * Stock movement for grain operations: entry, exit, no movement, or transfer.
 */
namespace Mivorio.Empresarial.Entities.Cereais.Enumeradores
{
    public enum OperacaoEstoque
    {
        Entrada = 1,
        Saida = 2,
        NaoMovimentarEstoque = 3,
        Transferencia = 4,
    }
}
