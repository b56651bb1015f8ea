/*
 * Specializes IOperacao for Seo without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesSeo : IOperacao<Seo>
	{
	}
}
