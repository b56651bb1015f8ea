/*
 * Page to publish on, from Todas (0) to ChechoutFinalizacao (6).
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum PaginaPublicacao
	{
		Todas,
		Index,
		Produto,
		Categoria,
		Carrinho,
		Checkout,
		ChechoutFinalizacao
	}
}
