/*
 * Holds a single member, Financeiro, at 1; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum ModuloEnum
    {
        Financeiro = 1
    }
}
