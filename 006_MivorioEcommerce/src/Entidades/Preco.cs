/*
 * Price of one product, the type read by PesquisarPreco and written by AlterarPreco.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class Preco
	{
		public string Caminho { get; set; }

		public int? CodigoExterno { get; set; }

		public int CodigoExternoProduto { get; set; }

		public int CodigoProduto { get; set; }

		public int CodigoPromocao { get; set; }

		public decimal ValorCheio { get; set; }

		public decimal ValorCusto { get; set; }

		/// <summary>
		/// Nullable, so no promotional price stays distinct from a zero one.
		/// </summary>
		public decimal? ValorPromocional { get; set; }
	}
}
