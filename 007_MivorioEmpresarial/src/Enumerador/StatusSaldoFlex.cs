/*
 * Faturado and Homologado share the value 2, so they cannot be told apart once stored.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum StatusSaldoFlex
    {
        Reservado = 1,
        Faturado = 2,
        Homologado = 2,
        Transferido = 3,
        Cancelado = 4,
        Anulado = 5
    }
}
