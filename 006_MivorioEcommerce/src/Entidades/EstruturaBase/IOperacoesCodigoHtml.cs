/*
 * Specializes IOperacao for CodigoHtml without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesCodigoHtml : IOperacao<CodigoHtml>
	{
	}
}
