/*
 * ValorUnitario is 0, so it is the default value.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum MetodoCalculoIndiceVenda
    {
        ValorUnitario = 0,
        Desconto = 1,
    }
}
