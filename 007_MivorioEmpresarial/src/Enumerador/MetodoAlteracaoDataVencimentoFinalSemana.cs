/*
 * Values follow declaration order from 0, so PADRAO is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum MetodoAlteracaoDataVencimentoFinalSemana
    {
        PADRAO,
        ANTECIPAR_VENCIMENTO,
        POSTERGAR_VENCIMENTO        
    }
}
