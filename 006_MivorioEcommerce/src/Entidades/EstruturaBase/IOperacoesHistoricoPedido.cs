using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	/// <summary>
	/// Order status history is only read from the store.
	/// </summary>
	public interface IOperacoesHistoricoPedido
	{
		List<HistoricoSituacaoPedido> ListarTodos();

		HistoricoSituacaoPedido ListarUnico(long codigoItem);
	}
}
