/*
 * Grain contract status: pending, awaiting invoicing, invoiced or cancelled, numbered 1 to 4.
 */
namespace Mivorio.Empresarial.Entities.Cereais.Contratos.Enum
{
    public enum StatusContrato
    {
        Pendente = 1,
        AguardandoFaturamento = 2,
        Faturado = 3,
        Cancelado = 4,
    }
}
