/*
 * Order status with flags for approved, cancelled, final, default and buyer notification.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class SituacaoPedido
	{
		public bool Aprovado { get; set; }

		public string Caminho { get; set; }

		public bool Cancelado { get; set; }

		public int CodigoExterno { get; set; }

		public long CodigoPedido { get; set; }

		/// <summary>
		/// A string, the same type AlterarSituacao takes as codigoNovaSituacao.
		/// </summary>
		public string CodigoStatus { get; set; }

		public bool Final { get; set; }

		public string Nome { get; set; }

		public bool NotificarComprador { get; set; }

		public bool Padrao { get; set; }
	}
}
