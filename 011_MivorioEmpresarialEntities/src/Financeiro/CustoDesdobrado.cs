/*
 * LINQ to SQL maps this class to TBL_CUSTOS_DESDOBRADOS, where each row is one share of a cost
 * split from a lancamento. CodigoLancamento and CodigoItem identify the source entry, and
 * CodigoOrigem records its kind through the OrigemCustoDesdobrado enum. ValorCusto and Percentual
 * hold the share, and the optional fields carry the management account, cost centre, dates, bank
 * account and installment details. CD_ID is the primary key.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_CUSTOS_DESDOBRADOS")]
	public class CustoDesdobrado : IEntidadeBase
	{
		#region PROPRIEDADES

		[Column(Name="CD_ID", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		[Column(Name="CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name="DT_LANCAMENTO")]
		public DateTime DataLancamento { get; set; }

		/// <summary>
		/// The competência is mapped as a string although its column has a DT_ prefix, so no date
		/// parsing or format is applied here.
		/// </summary>
		[Column(Name="DT_COMPETENCIA")]
		public string DataCompetencia { get; set; }
		private string _dataCompetencia;

		[Column(Name="CD_LANCAMENTO")]
		public int CodigoLancamento { get; set; }

		[Column(Name="CD_ITEM")]
		public int CodigoItem { get; set; }

		[Column(Name="CD_CONTA_GERENCIAL")]
		public int? CodigoContaGerencial { get; set; }

		/// <summary>
		/// The origin column is loaded into the OrigemCustoDesdobrado enum.
		/// </summary>
		[Column(Name="CD_ORIGEM")]
		public OrigemCustoDesdobrado CodigoOrigem { get; set; }

		[Column(Name="CD_CENTRO_CUSTO")]
		public int? CodigoCentroCusto { get; set; }

		[Column(Name="DS_NOME_FORMULARIO")]
		public string NomeFormulario { get; set; }

		[Column(Name="VL_CUSTO")]
		public decimal ValorCusto { get; set; }

		/// <summary>
		/// ValorCusto and Percentual are stored independently; this class does not compute one from
		/// the other.
		/// </summary>
		[Column(Name="NR_PERCENTUAL")]
		public decimal Percentual { get; set; }

		[Column(Name="DT_EMISSAO")]
		public DateTime? DataEmissao { get; set; }

		[Column(Name="DT_VENCIMENTO")]
		public DateTime? DataVencimento { get; set; }

		[Column(Name="CD_CONTA_CORRENTE")]
		public int? CodigoContaCorrente { get; set; }

		/// <summary>
		/// The installment count, installment number and item link are all nullable, so costs that
		/// are not split into installments leave them empty.
		/// </summary>
		[Column(Name="NR_PARCELAS")]
		public int? QuantidadeParcelas { get; set; }

		[Column(Name="NR_PARCELA")]
		public int? NumeroParcela { get; set; }

		[Column(Name="CD_ITEM_PARCELA")]
		public int? CodigoItemParcela { get; set; }

		[Column(Name="CD_USUARIO")]
		public int CodigoUsuario { get; set; }

		[Column(Name="CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		[Column(Name="DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name="DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

		#endregion
	}
}
