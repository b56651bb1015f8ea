/*
 * Lists three database kinds with fixed values 0, 1 and 2.
 */
namespace Mivorio.Empresarial.DBO.Enumeradoes
{
    public enum TipoBanco
    {
        SqlServer = 0,
        Firebird = 1,
        PostgreSQL = 2
    }
}
