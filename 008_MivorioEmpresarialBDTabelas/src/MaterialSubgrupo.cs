/*
 * Maps each row of TBL_MATERIAIS_SUBGRUPO to a MaterialSubgrupo object through LinqToDB
 * attributes, keyed by CD_SUBGRUPO. Most properties are integer code columns for cost centers,
 * accounts, a tax grid and a parent group. The rest are text, decimal and bool columns. The Grupo
 * association lets LINQ queries reach the group row through CodigoGrupo.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using Mivorio.Empresarial.BD.Enumeradores;
	using LinqToDB.Mapping;
	using Tabelas.Estoque.Cadastros;
	
	[Table(Name="TBL_MATERIAIS_SUBGRUPO")]
	public class MaterialSubgrupo : TabelaBase
	{
        /// <summary>
        /// CD_SUBGRUPO is the only column marked IsPrimaryKey, so LinqToDB identifies the row by
        /// this value alone when an object of this class is updated or deleted.
        /// </summary>
        [Column(Name="CD_SUBGRUPO", IsPrimaryKey=true)]
        public int Codigo { get; set; }

		/// <summary>
		/// These code properties are plain int and have no null state. Only CodigoCmeDuf and
		/// CodigoCmeFuf below can carry a database NULL.
		/// </summary>
		[Column(Name="CD_CENTRO_CUSTO_COFINS_RETIDO")]
		public int CodigoCentroCustoCofinsRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_COMPRA")]
		public int CodigoCentroCustoCompra { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_CSLL_RETIDO")]
		public int CodigoCentroCustoCsllRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_INSS_RETIDO")]
		public int CodigoCentroCustoInssRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_IRRF_RETIDO")]
		public int CodigoCentroCustoIrrfRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_ISS_RETIDO")]
		public int CodigoCentroCustoIssRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_PIS_RETIDO")]
		public int CodigoCentroCustoPisRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_VENDA")]
		public int CodigoCentroCustoVenda { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_VENDA_CUSTO_MEDIO")]
		public int CodigoCentroCustoVendaCustoMedio { get; set; }
		
		/// <summary>
		/// Nullable&lt;int&gt;, so an unset value reads and writes as null rather than as a number
		/// such as 0.
		/// </summary>
		[Column(Name="CD_CME_DUF")]
		public Nullable<int> CodigoCmeDuf { get; set; }
		
		[Column(Name="CD_CME_FUF")]
		public Nullable<int> CodigoCmeFuf { get; set; }
		
		[Column(Name="CD_CONTA_CONTABIL_DEBITO")]
		public int CodigoContaContabilDebito { get; set; }
		
		[Column(Name="CD_CONTA_CTB")]
		public int CodigoContaCtb { get; set; }
		
		[Column(Name="CD_CONTA_CTB_APRAZO")]
		public int CodigoContaCtbAprazo { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_COFINS_RETIDO")]
		public int CodigoContaGerencialCofinsRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_CSLL_RETIDO")]
		public int CodigoContaGerencialCsllRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_ENTRADA")]
		public int CodigoContaGerencialEntrada { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_INSS_RETIDO")]
		public int CodigoContaGerencialInssRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_IRRF_RETIDO")]
		public int CodigoContaGerencialIrrfRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_ISS_RETIDO")]
		public int CodigoContaGerencialIssRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_PIS_RETIDO")]
		public int CodigoContaGerencialPisRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_SAIDA")]
		public int CodigoContaGerencialSaida { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_VENDA_CUSTO_MEDIO")]
		public int CodigoContaGerencialVendaCustoMedio { get; set; }
		
		[Column(Name="CD_GRADE_TRIBUTARIA")]
		public int CodigoGradeTributaria { get; set; }
		
		[Column(Name="CD_GRUPO")]
		public int CodigoGrupo { get; set; }
		
		[Column(Name="CD_SUBGRUPO_ECOMMERCE")]
		public int CodigoSubgrupoEcommerce { get; set; }
		
		/// <summary>
		/// String properties accept null, and LinqToDB writes a null property as NULL in the
		/// column.
		/// </summary>
		[Column(Name="DS_CLASSIFICACAO")]
		public String Classificacao { get; set; }
		
		[Column(Name="DS_GRUPO_EMBARQUE")]
		public String GrupoEmbarque { get; set; }
		
		[Column(Name="DS_OBS")]
		public String Observacoes { get; set; }
		
		[Column(Name="DS_SUBGRUPO")]
		public String Descricao { get; set; }
		
		[Column(Name="NR_CLASSE_RISCO")]
		public String ClasseRisco { get; set; }
		
		/// <summary>
		/// Both profit fields and the margin below are decimal, so arithmetic on them keeps exact
		/// base-10 values, unlike double.
		/// </summary>
		[Column(Name="NR_LUCRO_ESTIMADO")]
		public decimal LucroEstimado { get; set; }
		
		[Column(Name="NR_LUCRO_MINIMO_ESTIMADO")]
		public decimal LucroMinimoEstimado { get; set; }
		
		[Column(Name="NR_ONU")]
		public String NumeroOnu { get; set; }
		
		[Column(Name="VL_MARGEM_MINIMA")]
		public decimal ValorMargemMinima { get; set; }
		
		/// <summary>
		/// The X_ flags map to bool. How the column stores them is left to LinqToDB and the
		/// provider.
		/// </summary>
		[Column(Name="X_ATIVO")]
		public bool Ativo { get; set; }
		
		[Column(Name="X_VALIDA_FLEX")]
		public bool ValidarFlex { get; set; }

        #region Associations

        /// <summary>
        /// Joins this object's CodigoGrupo to Grupo.Codigo. Reading a MaterialSubgrupo does not
        /// fill Grupo; it stays null unless the query asks for it, for example with LoadWith. Using
        /// it inside a query expression makes LinqToDB emit the join.
        /// </summary>
        [LinqToDB.Mapping.Association(ThisKey = "CodigoGrupo", OtherKey = "Codigo")]	
        public Grupo Grupo { get; set; }
		#endregion
	}
}
