/*
 * One variation of a Grade, tied to its parent by CodigoExternoGrade.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class GradeVariacao
	{
		public string Caminho { get; set; }

		public int CodigoExternoGrade { get; set; }

		public int? Codigo { get; set; }

		public int CodigoExterno { get; set; }

		public string Nome { get; set; }
	}
}
