/*
 * Specializes IOperacao for Banco without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesBanco : IOperacao<Banco>
	{
	}
}
