/*
 * Fixes the target database kind once at construction; the parameterless constructor picks
 * SqlServer.
 */
namespace Mivorio.Mapper
{
  public partial class GeradorSql
  {
    private readonly Enumeradores.TipoBanco _tipoBanco;

    public GeradorSql()
    {
      _tipoBanco = Enumeradores.TipoBanco.SqlServer;
    }

    public GeradorSql(Mivorio.Mapper.Enumeradores.TipoBanco tipoBanco)
    {
      _tipoBanco = tipoBanco;
    }
  }
}
