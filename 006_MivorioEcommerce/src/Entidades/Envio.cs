/*
 * One shipment of an order, with its FormaEnvio, external code, timestamps, Prazo and Valor;
 * PedidoEcommerce keeps a list of these.
 */
using System;

namespace Mivorio.Ecommerce.Entidades
{
	public class Envio
	{
		public FormaEnvio FormaEnvio { get; set; }

		public int CodigoExterno { get; set; }

		public DateTime DataCriacao { get; set; }

		public DateTime DataModificacao { get; set; }

		public int Prazo { get; set; }

		public decimal Valor { get; set; }
	}
}
