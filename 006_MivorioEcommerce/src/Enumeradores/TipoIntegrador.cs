/*
 * Store platforms supported; LojaIntegrada is the only member, value 0.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoIntegrador
	{
		LojaIntegrada
	}
}
