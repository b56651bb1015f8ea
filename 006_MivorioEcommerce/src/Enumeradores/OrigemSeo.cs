/*
 * Starts at 1, so Produto is 2 and Marca is 3.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum OrigemSeo
	{
		Categoria = 1,
		Produto,
		Marca
	}
}
