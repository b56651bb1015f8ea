/*
 * Two regimes at 1 and 2; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TributacaoEnum
    {
        LucroReal = 1,
        Presumido = 2
    }
}
