/*
 * Minimal contract view exposing only an integer code, so RCV contracts can be handled
 * generically.
 */
namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    public interface IContratoRcv
    {
        int Codigo { get; set; }
    }
}
