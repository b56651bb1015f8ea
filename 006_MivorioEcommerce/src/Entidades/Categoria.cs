namespace Mivorio.Ecommerce.Entidades
{
	/// <summary>
	/// Category as exchanged with the store. Codigo and CodigoExterno are nullable, so an unset
	/// code stays distinct from zero.
	/// </summary>
	public class Categoria
	{
		public string Apelido { get; set; }

		/// <summary>
		/// Caminho da categoria onde o produto esta adicionado
		/// </summary>
		public string Caminho { get; set; }

		/// <summary>
		/// Código da categoria
		/// </summary>
		public long? Codigo { get; set; }

		/// <summary>
		/// Código da categoria
		/// </summary>
		public long? CodigoExterno { get; set; }

		/// <summary>
		/// Código da categoria pai de uma sub-categoria
		/// </summary>
		public long? CodigoExternoPai { get; set; }

		/// <summary>
		/// Código de SEO da categoria
		/// </summary>
		public int? CodigoExternoSEO { get; set; }

		/// <summary>
		/// Código da categoria pai de uma sub-categoria
		/// </summary>
		public int? CodigoCategoriaPai { get; set; }

		/// <summary>
		/// Descrição(nome) da categoria
		/// </summary>
		public string Descricao { get; set; }

		/// <summary>
		/// Nome da categoria
		/// </summary>
		public string Nome { get; set; }

		/// <summary>
		/// Ativo is a plain bool, so an unset category reads as inactive.
		/// </summary>
		public bool Ativo { get; set; }
	}
}
