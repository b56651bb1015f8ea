/*
 * Image formats; TipoImagemLojaIntegrada gives them MIME strings.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoImagem
	{
		JPEG,
		PNG
	}
}
