/*
 * Basis for the markup calculation: operation cost (0), average cost (1) or unit value (2).
 */
namespace Mivorio.Empresarial.Entities.Empresa.Enum
{
    public enum FormaCalculoMarkup
    {
        CustoOperacao = 0,
        CustoMedio = 1,
        ValorUnitaio = 2
    }
}
