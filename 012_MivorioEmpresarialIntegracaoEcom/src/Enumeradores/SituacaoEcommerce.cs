/*
 * Each value has an explicit number, so declaration order is not numeric order.
 */
namespace Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores
{
    public enum SituacaoEcommerce
    {
        Pago = 4,
        Efetuado = 9,
        Separado = 15,
        Enviado = 11,
        Entregue = 14,
        Cancelado = 8
    }
}
