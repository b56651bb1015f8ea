/*
 * Plain enum naming three database engines, valued 0 to 2 in order.
 */
namespace Mivorio.Mapper.Enumeradores
{
    public enum TipoBanco
    {
        SqlServer,
        Firebird,
        PostgreSQL
    }
}
