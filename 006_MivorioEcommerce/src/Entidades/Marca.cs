namespace Mivorio.Ecommerce.Entidades
{
	/// <summary>
	/// Brand as exchanged with the store; CodigoExterno is long while Codigo is int.
	/// </summary>
	public class Marca
	{
		public string Apelido { get; set; }

		/// <summary>
		/// Caminho dkmarca onde o produto esta adicionado
		/// </summary>
		public string Caminho { get; set; }

		/// <summary>
		/// Caminho da imagem da marca
		/// </summary>
		public string CaminhoImagem { get; set; }

		/// <summary>
		/// Código da marca
		/// </summary>
		public int? Codigo { get; set; }

		/// <summary>
		/// Código da marca
		/// </summary>
		public long? CodigoExterno { get; set; }

		/// <summary>
		/// Descrição(nome) da marca
		/// </summary>
		public string Descricao { get; set; }

		/// <summary>
		/// Nome da marca
		/// </summary>
		public string Nome { get; set; }
	}
}
