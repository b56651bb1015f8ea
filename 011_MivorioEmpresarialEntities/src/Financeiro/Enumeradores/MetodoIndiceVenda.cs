/*
 * Two calculation methods; CalcularValorUnitario is 0, the default for an unset value.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum MetodoIndiceVenda
    {
        CalcularValorUnitario = 0,
        CalcularComoDesconto = 1
    }
}
