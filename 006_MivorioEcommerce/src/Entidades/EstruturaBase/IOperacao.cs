/*
 * Generic update, create, list-all and fetch-by-code contract that IOperacoesGrade,
 * IOperacoesPedido and IOperacoesProduto extend.
 */
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacao<T>
	{
		T Alterar(T itemAlterar);

		T Cadastrar(T novoItem);

		List<T> ListarTodos();

		T ListarUnico(long codigoItem);
	}
}
