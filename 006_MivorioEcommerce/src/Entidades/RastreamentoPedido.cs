/*
 * Tracking record for one shipment of an order, the type AtualizarRastreamento returns, with its
 * Objeto, Prazo and Valor.
 */
using System;

namespace Mivorio.Ecommerce.Entidades
{
	public class RastreamentoPedido
	{
		public int CodigoEnvio { get; set; }

		public long CodigoPedido { get; set; }

		public int CodigoExterno { get; set; }

		public DateTime DataCriacao { get; set; }

		public DateTime DataModificacao { get; set; }

		public string Objeto { get; set; }

		public int Prazo { get; set; }

		public decimal Valor { get; set; }
	}
}
