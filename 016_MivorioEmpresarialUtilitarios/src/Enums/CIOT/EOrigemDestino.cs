/*
 * How an origin or destination is given: municipality, postal code or coordinates.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.CIOT
{
    public enum EOrigemDestino
    {
        Municipio = 0,
        CEP = 1,
        LatitudeLongitude = 2
    }
}
