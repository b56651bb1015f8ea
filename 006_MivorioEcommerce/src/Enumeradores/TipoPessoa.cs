/*
 * Fisica or Juridica; TipoPessoaLojaIntegrada serializes them as PF and PJ.
 */
namespace Mivorio.Ecommerce.Enumeradores
{
	public enum TipoPessoa
	{
		Fisica, Juridica
	}
}
