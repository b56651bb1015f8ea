/*
 * Accumulation period with no explicit values, so Mensal is 0 and Diario is 1; reordering the
 * members changes the stored numbers.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade.Enumeradores
{
    public enum PeriodoCumulativo
    {
        Mensal,
        Diario
    }
}
