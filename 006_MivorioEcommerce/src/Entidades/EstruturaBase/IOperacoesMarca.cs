/*
 * Specializes IOperacao for Marca without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesMarca : IOperacao<Marca>
	{
	}
}
