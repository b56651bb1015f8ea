/*
 * Placement within a page: body, header or footer, valued 0 to 2.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum LocalPublicacao
	{
		Corpo,
		Cabecalho,
		Rodape
	}
}
