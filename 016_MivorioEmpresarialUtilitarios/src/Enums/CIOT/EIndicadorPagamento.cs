/*
 * Payment indicator with two values: immediate (0) or on term (1).
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.CIOT
{
    public enum EIndicadorPagamento
    {
        AVista = 0,
        APrazo = 1
    }
}
