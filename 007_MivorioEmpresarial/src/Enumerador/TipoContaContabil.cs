/*
 * Credito is 0 and therefore the default; Debito is 1.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoContaContabil
    {
        Credito = 0,
        Debito = 1
    }
}
