/*
 * Maps each row of the TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS table to properties through
 * LinqToDB attributes, one property per column, with no logic of its own.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
	[Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS")]
	public class CTEFreteParcelas : TabelaBase
	{
		#region " Propriedades "

		/// <summary>
		/// This is the only column marked as key, so key-based updates and deletes filter on
		/// CodigoConhecimento alone. NumeroParcela and Codigo are not part of that filter.
		/// </summary>
		[Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true)]
		public int CodigoConhecimento { get; set; }

		[Column(Name = "NR_PARCELA")]
		public int NumeroParcela { get; set; }

		[Column(Name = "DT_VENCIMENTO")]
		public DateTime DataVencimento { get; set; }

		[Column(Name = "VL_PARCELA")]
		public decimal ValorParcela { get; set; }

		[Column(Name = "DS_PARCELA_EXTENSO")]
		public string ParcelaExtenso { get; set; }

		[Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
		public string IntervalosVencimentos { get; set; }

		[Column(Name = "CD_ID")]
		public int Codigo { get; set; }

		[Column(Name = "DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
		public string IdTransacaoPagamento { get; set; }

		#endregion
	}
}
