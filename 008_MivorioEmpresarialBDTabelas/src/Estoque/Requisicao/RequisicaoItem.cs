/*
 * Maps requisition lines in TBL_REQUISICAO_ITENS to a LinqToDB entity keyed by CD_REQUISICAO and
 * CD_ITEM together, so one requisition can hold many numbered items.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Requisicao
{
	[Table(Name = "TBL_REQUISICAO_ITENS")]
	public class RequisicaoItem : TabelaBase
	{
		[Column("CD_REQUISICAO", IsPrimaryKey = true)]
		public int CodigoRequisicao { get; set; }

		[Column("CD_ITEM", IsPrimaryKey = true)]
		public int CodigoItem { get; set; }

		[Column("CD_MATERIAL")]
		public int CodigoMaterial { get; set; }

		[Column("DS_MATERIAL")]
		public string DescricaoMaterial { get; set; } = string.Empty;

		[Column("DS_UNIDADE")]
		public string DescricaoUnidade { get; set; } = string.Empty;

		/// <summary>
		/// Quantities are double while prices and totals are decimal, so combining them in C# needs
		/// an explicit cast; for example, (decimal)2.5 * 10.00m gives 25.000.
		/// </summary>
		[Column("NR_QUANTIDADE")]
		public double NumeroQuantidade { get; set; }

		[Column("VL_UNITARIO")]
		public decimal ValorUnitario { get; set; }

		[Column("VL_TOTAL")]
		public decimal ValorTotal { get; set; }

		/// <summary>
		/// The database generates this value and inserts skip it, but it sits outside the key, so
		/// entity updates and deletes still match on requisition and item.
		/// </summary>
		[Column("CD_ID", IsIdentity = true)]
		public int CodigoId { get; set; }

		[Column("CD_LOTE")]
		public int? CodigoLote { get; set; }

		/// <summary>
		/// The discount percentage and the discount value are stored side by side; the mapping does
		/// not compute one from the other.
		/// </summary>
		[Column("PR_DESCONTO")]
		public decimal PorcentagemDesconto { get; set; }

		[Column("VL_DESCONTO")]
		public decimal ValorDesconto { get; set; }

		[Column("DS_OBS")]
		public string DescricaoObs { get; set; }

		[Column("CD_UNIDADE_CONVERSAO")]
		public int? CodigoUnidadeConversao { get; set; }

		[Column("NR_QUANTIDADE_CONVERTIDA")]
		public decimal NumeroQuantidadeConvertida { get; set; }

		[Column("VL_UNITARIO_CONVERTIDO")]
		public decimal ValorUnitarioConvertido { get; set; }

		[Column("DS_OBS_INTERNA")]
		public string DescricaoObsInterna { get; set; }

		[Column("CD_ALMOXARIFADO")]
		public int? CodigoAlmoxarifado { get; set; }

		[Column("X_PROMOCAO")]
		public bool BoolPromocao { get; set; }

		[Column("CD_NOME_PROMOCAO")]
		public int? CodigoNomePromocao { get; set; }

		[Column("DT_INICIO_PROMOCAO")]
		public DateTime? DataInicioPromocao { get; set; }

		[Column("DT_FIM_PROMOCAO")]
		public DateTime? DataFimPromocao { get; set; }

		[Column("CD_TABELA_CONTABIL")]
		public int? CodigoTabelaContabil { get; set; }

		[Column("X_VALOR_DESCONTO_DIGITADO")]
		public bool BoolValorDescontoDigitado { get; set; }

		/// <summary>
		/// The original and returned quantities are kept apart from NR_QUANTIDADE, each in its own
		/// double column.
		/// </summary>
		[Column("NR_QUANTIDADE_ORIGINAL")]
		public double NumeroQuantidadeOriginal { get; set; }

		[Column("NR_QUANTIDADE_DEVOLVIDA")]
		public double NumeroQuantidadeDevolvida { get; set; }
	}
}
