/*
 * Image linked to a product by CodigoProduto and CodigoExternoProduto, the type CadastrarImagem
 * takes and ListarImagens returns.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class ImagemProduto
	{
		public int? Codigo { get; set; }

		public string CaminhoImagem { get; set; }

		public int? CodigoExterno { get; set; }

		public int CodigoExternoProduto { get; set; }

		public int CodigoProduto { get; set; }

		public int? Posicao { get; set; }

		public bool Principal { get; set; }

		/// <summary>
		/// Uses the local TipoImagem; TipoImagemLojaIntegrada maps its members to MIME strings.
		/// </summary>
		public Enumeradores.TipoImagem TipoImagem { get; set; }

		public string URLImagem { get; set; }
	}
}
