/*
 * Three forms numbered 1 to 3 and declared out of order.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum FormularioEnum
    {
        Banco = 1,
        BoletoOcorrencia = 3,
        BoletoEspecie = 2
    }
}
