/*
 * Adds registering a GradeVariacao to the generic Grade operations.
 */
namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesGrade : IOperacao<Grade>
	{
		GradeVariacao CadastrarVariacaoGrade(GradeVariacao variacaoCadastrar);
	}
}
