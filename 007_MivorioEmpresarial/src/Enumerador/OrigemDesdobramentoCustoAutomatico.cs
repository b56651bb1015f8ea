/*
 * Uses the sparse values 4, 5 and 15; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemDesdobramentoCustoAutomatico
    {
        ContasReceber = 4,
        LancamentoDiario = 5,
        ContasReceberParcelas = 15
    }
}
