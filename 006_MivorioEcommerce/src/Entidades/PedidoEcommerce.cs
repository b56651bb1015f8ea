/*
 * A full order: client, coupon, delivery address, status, totals, and lists of shipments, items
 * and payments. The list properties have no initializer, so they stay null on a new instance until
 * set, unlike Grade.Variacoes.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades
{
	public class PedidoEcommerce
	{
		public Cliente Cliente { get; set; }

		public CupomDesconto CupomDesconto { get; set; }

		public string Caminho { get; set; }

		public string CampanhaUTM { get; set; }

		public DateTime DataCriacao { get; set; }

		/// <summary>
		/// Nullable, while the creation and modification dates always carry a value.
		/// </summary>
		public DateTime? DataExpiracao { get; set; }

		public DateTime DataModificacao { get; set; }

		public EnderecoEntrega EnderecoEntrega { get; set; }

		public decimal ValorPesoReal { get; set; }

		public SituacaoPedido Situacao { get; set; }

		public decimal ValorDesconto { get; set; }

		public decimal ValorEnvio { get; set; }

		public decimal ValorSubTotal { get; set; }

		public decimal ValorTotal { get; set; }

		public List<Envio> Envios { get; set; }

		public List<ItemPedido> Itens { get; set; }

		public long Numero { get; set; }

		public List<Pagamento> Pagamento { get; set; }
	}
}
