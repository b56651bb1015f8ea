/*
 * Specializes IOperacao for Grupo without adding any members of its own.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesGrupo : IOperacao<Grupo>
	{
	}
}
