/*
 * Specializes IOperacao for FormaEnvio without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesFormaEnvio : IOperacao<FormaEnvio>
	{
	}
}
