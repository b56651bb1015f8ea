using System;

namespace Mivorio.Ecommerce.Entidades
{
	/// <summary>
	/// Invoice data to attach to a store order through IOperacoesPedido.InserirNotaFiscal.
	/// </summary>
	public class NotaFiscal
	{
		/// <summary>
		/// Chave externa identificadora da nota fiscal
		/// </summary>
		public string Chave { get; set; }

		/// <summary>
		/// Identificador do pedido no ecommerce em texto o Codigo(inteiro) do pedido também pode ser usado, exemplo : 13
		/// </summary>
		public string CodigoPedido { get; set; }

		/// <summary>
		/// Url(local) do XML da NFe
		/// </summary>
		public string URLNFe { get; set; }

		/// <summary>
		/// Data da Nota fiscal.
		/// </summary>
		public DateTime DataNota { get; set; }

		/// <summary>
		/// Numero da nota fiscal
		/// </summary>
		public int Numero { get; set; }

		/// <summary>
		/// Serie da nota fiscal
		/// </summary>
		public int NumeroSerie { get; set; }
	}
}
