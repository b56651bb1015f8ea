/*
 * Values are declared in descending order, and CancelarNfse, at 0, is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoServicoNfseEnum
    {
        RecepcionarLoteRps = 2,
        ConsultarLoteRps = 1,
        CancelarNfse = 0
    }
}
