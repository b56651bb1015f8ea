/*
 * Lists emission modes, Normal plus the contingency and special-regime modes, numbered one to
 * nine. The default value zero names no member.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public enum ETipoEmissaoDFe
    {
        Normal = 1,
        ContingenciaFSIA = 2,
        RegimeEspecialNFF = 3,
        ContingenciaEPEC = 4,
        ContingenciaFSDA = 5,
        ContingenciaSVCAN = 6,
        ContingenciaSVCRS = 7,
        ContingenciaSVCSP = 8,
        ContingenciaOffLine = 9
    }
}
