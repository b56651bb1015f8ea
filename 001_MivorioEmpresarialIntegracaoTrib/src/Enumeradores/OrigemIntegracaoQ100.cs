/*
 * Origin codes compared with an entry's Cd_Origem to choose the Q100 lookup query.
 */
namespace Mivorio.Empresarial.IntegracaoTributario.Enumeradores
{
    public enum OrigemIntegracaoQ100
    {
        ContasAPagar = 5,
        ContasAReceber = 9,
        LancamentoDiarioSaida = 2,
        LancamentoDiarioEntrada = 3


    }
}
