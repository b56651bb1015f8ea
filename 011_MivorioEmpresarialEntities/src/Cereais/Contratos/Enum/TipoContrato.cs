/*
 * Kinds of RCV contract, internal or external, numbered from 2.
 */
namespace Mivorio.Empresarial.Entities.Cereais.Contratos.Enum
{
    public enum TipoContrato
    {
        RCVInterno = 2,
        RCVExterno = 3,
    }
}
