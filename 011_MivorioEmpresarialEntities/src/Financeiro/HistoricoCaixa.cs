/*
 * LINQ to SQL maps this class to TBL_FINANCEIRO_HISTORICO_CAIXA, one opening and closing record
 * per user, keyed by CD_CODIGO. DataFechamento is nullable but ValorFechamento is not, so a row
 * without a closing date still holds a closing value, 0 on a new object.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_HISTORICO_CAIXA")]
	public class HistoricoCaixa
	{
		#region PROPRIEDADES

		[Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "DT_ABERTURA")]
		public DateTime DataAbertura { get; set; }
		[Column(Name = "DT_FECHAMENTO")]
		public DateTime? DataFechamento { get; set; }
		[Column(Name = "VL_ABERTURA")]
		public decimal ValorAbertura { get; set; }
		[Column(Name = "VL_FECHAMENTO")]
		public decimal ValorFechamento { get; set; }

		#endregion
	}
}
