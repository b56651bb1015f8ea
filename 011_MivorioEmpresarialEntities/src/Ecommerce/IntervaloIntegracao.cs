/*
 * Ecommerce integration intervals whose values are minutes; for example, DuasHoras is 120.
 */
namespace Mivorio.Empresarial.Entities.Ecommerce
{
    public enum IntervaloIntegracao
    {
        TrintaMinutos = 30,
        UmaHora = 60,
        DuasHoras = 120,
        TresHoras = 180,
        SeisHoras = 360,
        DozeHoras = 720,
    }
}
