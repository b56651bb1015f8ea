/*
 * Simplificado is 0, so it is the default value.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum MetodoUtilizacaoFlex
    {
        Simplificado = 0,
        Completo = 1
    }
}
