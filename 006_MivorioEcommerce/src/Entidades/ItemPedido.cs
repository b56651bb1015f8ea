/*
 * One order line with its product link, prices, quantity, stock location and dimensions.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class ItemPedido
	{
		public long Codigo { get; set; }

		public int CodigoExternoPai { get; set; }

		public int CodigoExternoPedido { get; set; }

		public int CodigoExternoProduto { get; set; }

		public int Disponibilidade { get; set; }

		public decimal? Largura { get; set; }

		public int Linha { get; set; }

		public string LocalizacaoEstoque { get; set; }

		public string Nome { get; set; }

		public decimal? Peso { get; set; }

		public decimal PrecoCheio { get; set; }

		public decimal PrecoCusto { get; set; }

		public decimal PrecoPromocional { get; set; }

		public decimal PrecoSubTotal { get; set; }

		public decimal PrecoVenda { get; set; }

		/// <summary>
		/// Profundidade is int?, while Largura, Peso and ValorAltura are decimal?, so depth holds
		/// only whole numbers.
		/// </summary>
		public int? Profundidade { get; set; }

		/// <summary>
		/// Decimal, so fractional quantities fit.
		/// </summary>
		public decimal Quantidade { get; set; }

		/// <summary>
		/// Reuses the Pai, Filho, Normal product type from Produto.
		/// </summary>
		public Enumeradores.TipoProduto TipoProduto { get; set; }

		public decimal? ValorAltura { get; set; }
	}
}
