/*
 * A grade with its variations, each a GradeVariacao.
 */
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades
{
	public class Grade
	{
		public int Codigo { get; set; }

		public int? CodigoExterno { get; set; }

		public string Nome { get; set; }

		public string NomeVisivel { get; set; }

		public string Caminho { get; set; }

		/// <summary>
		/// Starts as an empty list, so a new Grade can take variations without a null check.
		/// </summary>
		public List<GradeVariacao> Variacoes { get; set; } = new List<GradeVariacao>() { };
	}
}
