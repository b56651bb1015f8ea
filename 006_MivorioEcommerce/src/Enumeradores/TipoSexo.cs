/*
 * Masculino or Feminino; TipoSexoLojaIntegrada serializes them as m and f.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoSexo
	{
		Masculino, Feminino
	}
}
