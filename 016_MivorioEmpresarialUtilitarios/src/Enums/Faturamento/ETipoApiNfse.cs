/*
 * Selects which NFS-e API integration to use; NaoUtiliza, value zero, means none and is the
 * default.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public enum ETipoApiNfse
    {
        NaoUtiliza = 0,
        Mivorio = 1,
        NotaFacil = 2,
        TecnoSpeed = 3,
        ApiNacional = 4,
        ApiMivorioDocFiscais = 5,
    }
}
