/*
 * Maps rows of TBL_TABELA_PRECOS_ITENS_API, linking a local company and branch to price table,
 * material and item identifiers held as 64-bit longs.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
	using LinqToDB.Mapping;
	using System;
	using System.ComponentModel.DataAnnotations;

	[Table(Name = "TBL_TABELA_PRECOS_ITENS_API")]
	public class TabelaPrecoItemApi
	{
		[Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
		public int Codigo { get; set; }

		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		[Column(Name = "CD_ITEM_TABELA_PRECO_API")]
		public long CodigoItemTabelaPrecoApi { get; set; }

		[Column(Name = "CD_ID_MATERIAL_API")]
		public long CodigoIdMaterialApi { get; set; }

		[Column(Name = "CD_ID_TABELA_PRECO_API")]
		public long CodigoIdTabelaPrecoApi { get; set; }

		/// <summary>
		/// Marks a row as deleted through a flag column; the mapping itself removes nothing.
		/// </summary>
		[Column(Name = "X_EXCLUIDO")]
		public bool Excluido { get; set; }

		/// <summary>
		/// This date cannot be null, so DateTime.MinValue is inserted when it is never assigned.
		/// </summary>
		[Column(Name = "DT_INTEGRACAO")]
		public DateTime DataIntegracao { get; set; }
	}
}
