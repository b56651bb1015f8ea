/*
 * Key kinds; ApiKey, ApiToken and ApiTokenNota alias the first three values.
 */
namespace Mivorio.Ecommerce
{
	public enum TipoChave
	{
		ChaveApi,
		ChaveAplicacao,
		ChaveApiNota,
		ApiKey = ChaveApi,
		ApiToken = ChaveAplicacao,
		ApiTokenNota = ChaveApiNota
	}
}
