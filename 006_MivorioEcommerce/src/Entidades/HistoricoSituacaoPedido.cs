/*
 * One status change of an order: who made it, from where, when, and the status before and after as
 * SituacaoPedido objects.
 */
using System;

namespace Mivorio.Ecommerce.Entidades
{
	public class HistoricoSituacaoPedido
	{
		public string NomeUsuario { get; set; }
		public string OrigemAlteracao { get; set; }
		public DateTime DataUltimaAlteracao { get; set; }
		public int CodigoExterno { get; set; }
		public int CodigoExternoPedido { get; set; }
		public string Caminho { get; set; }
		public SituacaoPedido SituacaoAtual { get; set; }
		public SituacaoPedido SituacaoAnterior { get; set; }
	}
}
