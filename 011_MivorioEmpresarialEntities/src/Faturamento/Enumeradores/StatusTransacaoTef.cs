/*
 * Two states; Processado is 0, so an unset value reads as Processado.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum StatusTransacaoTef
    {
        Processado = 0,
        Cancelado = 1
    }
}
