/*
 * DuplicarTabelasContabeis has no explicit value and takes 4, one past the previous member.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoRegistroDuplicar
    {
        DuplicarCentrosCustos = 0,
        DuplicarPlanosContas = 1,
        DuplicarSituacoesTitulos = 2,
        DuplicarTipoDocumentos = 3,
        DuplicarTabelasContabeis
    }
}
