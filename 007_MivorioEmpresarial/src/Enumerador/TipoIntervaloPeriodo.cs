/*
 * Semanal at 0 is the default; Quinzenal is 1 and Mensal is 2.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoIntervaloPeriodo
    {
        Semanal = 0,
        Quinzenal = 1,
        Mensal = 2
    }
}
