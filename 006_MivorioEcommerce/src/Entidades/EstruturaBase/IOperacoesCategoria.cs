/*
 * Specializes IOperacao for Categoria without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesCategoria : IOperacao<Categoria>
	{
	}
}
