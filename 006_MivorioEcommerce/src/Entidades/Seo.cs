/*
 * SEO data for a category, product or brand, with Origem telling which.
 */
using Mivorio.Ecommerce.Enumeradores;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades
{
	public class Seo
	{
		public string Caminho { get; set; }

		public int Codigo { get; set; }

		public int? CodigoExterno { get; set; }

		public int CodigoExternoEntidade { get; set; }

		public int? CodigoExternoPai { get; set; }

		public string Descricao { get; set; }

		public List<string> PalavrasChaves { get; set; }

		public string Titulo { get; set; }

		/// <summary>
		/// Defaults to 0, which names no OrigemSeo member, since that enum starts at 1.
		/// </summary>
		public OrigemSeo Origem { get; set; }
	}
}
