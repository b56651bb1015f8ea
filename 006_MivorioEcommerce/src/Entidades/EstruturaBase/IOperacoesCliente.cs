/*
 * Specializes IOperacao for Cliente without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesCliente : IOperacao<Cliente>
	{
	}
}
