namespace Mivorio.Ecommerce.Entidades
{
	/// <summary>
	/// Payment method as defined on the store. Codigo is text, while CodigoExterno is the store's
	/// own integer id.
	/// </summary>
	public class FormaPagamentoEcommerce
	{
		public string Caminho { get; set; }

		/// <summary>
		/// Caminho da imagem da forma de pagamento
		/// </summary>
		public string CaminhoImagem { get; set; }

		/// <summary>
		/// Código da forma de pagamento
		/// </summary>
		public string Codigo { get; set; }

		/// <summary>
		/// Código externo da forma de pagamento do E-commerce, gerado pelo próprio E-commerce
		/// </summary>
		public int CodigoExterno { get; set; }

		/// <summary>
		/// Holds the Ativo and Disponivel flags; a new instance leaves it null.
		/// </summary>
		public ConfiguracaoDisponibilidade Configuracao { get; set; }

		public string Nome { get; set; }
	}
}
