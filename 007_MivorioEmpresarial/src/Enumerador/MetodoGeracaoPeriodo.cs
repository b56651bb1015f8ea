/*
 * Manual is 0, so it is the default value.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum MetodoGeracaoPeriodo
    {
        Manual = 0,
        Automatico = 1
    }
}
