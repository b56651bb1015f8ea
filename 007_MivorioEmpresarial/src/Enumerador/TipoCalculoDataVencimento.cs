/*
 * Values follow declaration order from 0, so CLIENTE is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoCalculoDataVencimento
    {
        CLIENTE,
        CONVENIO,
        FORMA_PAGAMENTO,
        PADRAO,
        VARIAVEL        
    }
}
