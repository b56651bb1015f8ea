/*
 * Maps each row of TBL_CONTAGEM_ESTOQUE_ITENS_NUMEROS_SERIE to a LinqToDB entity with one property
 * per column, deriving from TabelaBase.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque
{
	using Mivorio.Empresarial.BD;

	using LinqToDB;
	using LinqToDB.Data;
	using LinqToDB.Mapping;


	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Linq.Expressions;

	using Faturamento = Utilitarios.Enums.Faturamento;


	[Table(Name = "TBL_CONTAGEM_ESTOQUE_ITENS_NUMEROS_SERIE")]
	public class ContagemEstoqueItemNumeroSerie : TabelaBase
	{
		/// <summary>
		/// The database generates this value and LinqToDB leaves it out of inserts, but it is not
		/// part of the key, so entity updates and deletes match on the three key columns below.
		/// </summary>
		[Column("CD_ID", IsIdentity = true)]
		public int CodigoId { get; set; }

		[Column("CD_ITEM", IsPrimaryKey = true)]
		public int CodigoItem { get; set; }

		[Column("CD_ITEM_CONTAGEM_ESTOQUE", IsPrimaryKey = true)]
		public int CodigoItemContagemEstoque { get; set; }

		[Column("CD_LANCAMENTO", IsPrimaryKey = true)]
		public int CodigoLancamento { get; set; }

		[Column("CD_MATERIAL")]
		public int? CodigoMaterial { get; set; }

		[Column("DS_MATERIAL")]
		public string DescricaoMaterial { get; set; }

		/// <summary>
		/// Starts as an empty string, so a serial number that is never set is inserted as '' rather
		/// than NULL.
		/// </summary>
		[Column("DS_NR_SERIE")]
		public string NumeroDsSerie { get; set; } = String.Empty;

		[Column("DS_OBS")]
		public string DescricaoObs { get; set; }

		[Column("DS_UNIDADE")]
		public string DescricaoUnidade { get; set; }
	}
}
