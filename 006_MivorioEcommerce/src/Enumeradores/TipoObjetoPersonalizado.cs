/*
 * Kind of custom code object: HTML, CSS or JavaScript, valued 0 to 2.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoObjetoPersonalizado
	{
		HTML,
		CSS,
		JavaScript
	}
}
