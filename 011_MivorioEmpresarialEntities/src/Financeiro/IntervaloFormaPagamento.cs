/*
 * Maps TBL_FINANCEIRO_FORMAS_PAGAMENTO_DIAS, giving the day count for each item of a payment
 * method. No column is marked IsPrimaryKey, so LINQ to SQL can read these rows but cannot update
 * or delete them.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO_DIAS")]
	public class IntervaloFormaPagamento
	{
		#region PROPRIEDADES

		[Column(Name = "CD_FORMA_PAGAMENTO")]
		public int CodigoFormaPagamento { get; set; }
		[Column(Name = "CD_ITEM")]
		public int Item { get; set; }
		[Column(Name = "NR_DIAS")]
		public int Dias { get; set; }

		#endregion
	}
}
