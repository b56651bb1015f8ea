/*
 * Names two calculation kinds, FCP and FCPST.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoCalculoFcp
    {
        /// <summary>
        /// Zero, so default values mean FCP.
        /// </summary>
        FCP = 0,

        FCPST = 1
    }
}
