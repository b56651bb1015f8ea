/*
 * Specializes IOperacao for SituacaoPedido without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesSituacaoPedido : IOperacao<SituacaoPedido>
	{
	}
}
