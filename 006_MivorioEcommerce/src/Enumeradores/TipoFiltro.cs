/*
 * Normal is -1, so MenorQue through MaiorQueOuIgual take 0 to 3.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoFiltro
	{
		Normal = -1,
		MenorQue,
		MenorQueOuIgual,
		MaiorQue,
		MaiorQueOuIgual
	}
}
