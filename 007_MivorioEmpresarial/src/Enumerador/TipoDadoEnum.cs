/*
 * Five data kinds numbered 0 to 4; Data is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoDadoEnum
    {
        Data = 0,
        Numero = 1,
        Texto = 2,
        Valor = 3,
        Hora = 4
    }
}
