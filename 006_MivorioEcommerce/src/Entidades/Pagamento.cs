/*
 * One payment on an order: method, card brand, authorization and transaction codes, amount due and
 * paid, and the returned message.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class Pagamento
	{
		public string Bandeira { get; set; }

		public int Codigo { get; set; }

		public string CodigoAutorizacao { get; set; }

		public int CodigoIndentificado { get; set; }

		public int CodigoMensagem { get; set; }

		public string CodigoTransacao { get; set; }

		/// <summary>
		/// Links the payment to a FormaPagamentoEcommerce, whose Configuracao carries the Ativo and
		/// Disponivel flags.
		/// </summary>
		public FormaPagamentoEcommerce FormaPagamento { get; set; }

		public string Mensagem { get; set; }

		public string PagamentoBanco { get; set; }

		public decimal Valor { get; set; }

		public decimal ValorPago { get; set; }

		public string TipoPagamento { get; set; }
	}
}
