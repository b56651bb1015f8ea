/*
 * Stock record for one product, linked to it by CodigoProduto and CodigoExternoProduto;
 * IOperacoesProduto reads it with PesquisarEstoque and writes it with AlterarEstoque.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class Estoque
	{
		public string Caminho { get; set; }

		public string CaminhoProduto { get; set; }

		/// <summary>
		/// Nullable, so it can stay unset, while the int product codes always carry a value (0 by
		/// default).
		/// </summary>
		public int? Codigo { get; set; }

		public int? CodigoExterno { get; set; }

		public int CodigoExternoProduto { get; set; }

		public int CodigoProduto { get; set; }

		public bool Gerenciado { get; set; }

		public int Quantidade { get; set; }

		public int QuantidadeReservada { get; set; }

		public int QuantidadeDisponivel { get; set; }

		public int SituacaoEmEstoque { get; set; }

		public int SituacaoSemEstoque { get; set; }
	}
}
