/*
 * Seven-digit IBGE municipality codes. The first two digits are the state code from
 * CodigosEstados, as in 42 for Chapeco.
 */
namespace Mivorio.Empresarial.Entities.Entidades.Enumeradores
{
    public enum ECodigoRaisCidade
    {
        Chapeco = 4204202,
        BadyBassitt = 3504602,
        VilaVelha = 3205200,
        Lages = 4209300,
        Barueri = 3505708
    }
}
