/*
 * Maps one TBL_AUDITORIA_DIARIA row for LINQ to SQL: an int key, two DateTime columns, a bool flag
 * and an MD5-named string column.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial
{
	[Table(Name = "TBL_AUDITORIA_DIARIA")]
	public class AuditoriaDiaria
	{
		/// <summary>
		/// Codigo is the only column marked IsPrimaryKey, so it alone identifies a row.
		/// </summary>
		[Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		[Column(Name = "DT_EVIDENCIA")]
		public DateTime DataEvidencia { get; set; }

		[Column(Name = "DT_REGISTRO")]
		public DateTime DataRegistro { get; set; }

		[Column(Name = "X_EVIDENCIA")]
		public bool Evidencia { get; set; }

		[Column(Name = "DS_MD5_INTEGRIDADE")]
		public string DescricaoMd5Integridade { get; set; }
	}
}
