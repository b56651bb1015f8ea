/*
 * Maps accounting entries in TBL_CONTABIL_LANCAMENTOS_CTB to a sealed LinqToDB entity that, unlike
 * the stock count entities, does not derive from TabelaBase.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Industria
{
	using LinqToDB.Mapping;

	using System;

	[Table(Name = "TBL_CONTABIL_LANCAMENTOS_CTB")]
	public sealed class LancamentoContabil
	{
		/// <summary>
		/// This key is skipped on every insert so that the database supplies CD_ID, and entity
		/// updates and deletes match on it.
		/// </summary>
		[Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
		public int Codigo { get; set; }

		[Column(Name = "CD_LANCAMENTO")]
		public int CodigoLancamento { get; set; }

		[Column(Name = "CD_ORIGEM")]
		public int CodigoOrigem { get; set; }

		[Column(Name = "NR_PARCELA")]
		public int NumeroParcela { get; set; }

		[Column(Name = "CD_ITEM_PARCELA")]
		public int CodigoItemParcela { get; set; }

		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		/// <summary>
		/// The debit and credit accounts are both nullable, so an entry can be saved with only one
		/// side set, or with neither.
		/// </summary>
		[Column(Name = "CD_CONTA_DEBITO")]
		public int? CodigoContaDebito { get; set; }

		[Column(Name = "CD_CONTA_CREDITO")]
		public int? CodigoContaCredito { get; set; }

		[Column(Name = "CD_HISTORICO")]
		public int? CodigoHistorico { get; set; }

		[Column(Name = "DT_LANCAMENTO")]
		public DateTime DataLancamento { get; set; }

		[Column(Name = "DS_COMPLEMENTO")]
		public string DescricaoComplemento { get; set; }

		[Column(Name = "DS_REFERENTE")]
		public string DescricaoReferente { get; set; }

		[Column(Name = "NR_DOCUMENTO")]
		public string NumeroDocumento { get; set; }

		[Column(Name = "VL_LANCAMENTO")]
		public decimal ValorLancamento { get; set; }

		/// <summary>
		/// CD_USUARIO accepts NULL, but CD_USUARIOAT is a plain int and is written as 0 when it is
		/// never assigned.
		/// </summary>
		[Column(Name = "CD_USUARIO")]
		public int? CodigoUsuario { get; set; }

		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		[Column(Name = "CD_ENTIDADE")]
		public int? CodigoEntidade { get; set; }

		/// <summary>
		/// Holds three states: true, false, or NULL when the column has no value.
		/// </summary>
		[Column(Name = "X_CONTABILIZACAO_MANUAL")]
		public bool? xContabilizacaoManual { get; set; }
	}
}
