/*
 * Pai, Filho or Normal; TipoProdutoLojaIntegrada maps each to the store's string.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoProduto
	{
		Pai, Filho, Normal
	}
}
