/*
 * Extends order operations with tracking updates, status changes, invoice insertion and filtered
 * listing.
 */
using Mivorio.Ecommerce.Entidades;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesPedido : IOperacao<PedidoEcommerce>
	{
		RastreamentoPedido AtualizarRastreamento(int codigoEnvio, string numeroObjeto);


		SituacaoPedido AlterarSituacao(long codigoPedido, string codigoNovaSituacao);

		/// <summary>
		/// Reports the outcome only as a bool, where the other methods return an entity.
		/// </summary>
		bool InserirNotaFiscal(NotaFiscal notaFiscal);

		List<PedidoEcommerce> ListarMultiplos(string limitePesquisa, int? codigoSituacao = null);
	}
}
