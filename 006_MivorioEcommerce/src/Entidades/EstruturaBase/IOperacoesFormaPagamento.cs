/*
 * Specializes IOperacao for FormaPagamentoEcommerce without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesFormaPagamento : IOperacao<FormaPagamentoEcommerce>
	{
	}
}
