/*
 * Four statuses numbered 1 to 4, so a default value of 0 matches no member.
 */
namespace Mivorio.Empresarial.BD.Enumeradores
{
    public enum EstatusLancamento
    {
        Pendente = 1,

        Faturado = 2,

        Parcial = 3,

        Cancelado = 4,
    }
}
