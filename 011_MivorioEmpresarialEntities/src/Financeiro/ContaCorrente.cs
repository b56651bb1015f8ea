/*
 * LINQ to SQL maps this class to the TBL_FINANCEIRO_CONTA_CORRENTE table, one row per bank or cash
 * account, and each property is bound to the column named in its Column attribute. Rows read
 * through a DataContext fill these properties, and changes go back through the same mapping. Only
 * the Codigo property is marked as the primary key, which is what lets LINQ to SQL track and
 * update or delete a row. The class holds identification codes, agency and account numbers, boleto
 * charge settings, balance figures and boolean flags.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    /// <summary>
    /// The table and column names in these attributes must match the database exactly; renaming a
    /// property is harmless, but changing a Name value redirects the mapping.
    /// </summary>
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE")]
	public class ContaCorrente : IEntidadeBase
	{
		#region PROPRIEDADES

		/// <summary>
		/// IsDbGenerated is not set, so on insert LINQ to SQL sends whatever Codigo holds instead
		/// of reading back a generated key.
		/// </summary>
		[Column(Name = "CD_CONTA_CORRENTE", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		[Column(Name = "CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }

		[Column(Name = "CD_BACEN")]
		public int CodigoBacen { get; set; }

		[Column(Name = "CD_CONTA_CTB")]
		public int CodigoConta { get; set; }

		[Column(Name = "CD_TIPO")]
		public int CodigoTipo { get; set; }

		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }

		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		[Column(Name = "DS_CONTA_CORRENTE")]
		public string Descricao { get; set; }

		[Column(Name = "DS_TEXTO_BOLETO")]
		public string DescricaoTextoBoleto { get; set; }

		/// <summary>
		/// These are non-nullable DateTime, int, decimal and bool properties, so a NULL in their
		/// columns cannot be loaded into them and LINQ to SQL raises an error while reading the
		/// row.
		/// </summary>
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

		/// <summary>
		/// Agency and account numbers and their check digits are strings in separate columns, which
		/// keeps any leading zeros; nothing here validates the digit against the number.
		/// </summary>
		[Column(Name = "NR_AGENCIA")]
		public string NumeroAgencia { get; set; }

		[Column(Name = "NR_AGENCIA_DV")]
		public string NumeroAgenciaDV { get; set; }

		[Column(Name = "NR_CONTACORRENTE")]
		public string Numero { get; set; }

		[Column(Name = "NR_CONTACORRENTE_DV")]
		public string NumeroDV { get; set; }

		/// <summary>
		/// The boleto percentages and the added value are stored as given; this class applies no
		/// range or scale.
		/// </summary>
		[Column(Name = "PR_MULTA_BOLETO")]
		public decimal PorcentagemMultaBoleto { get; set; }

		[Column(Name = "PR_JUROS_BOLETO")]
		public decimal PorcentagemJurosBoleto { get; set; }

		[Column(Name = "PR_DESC_BOLETO")]
		public decimal PorcentagemDescontoBoleto { get; set; }

		[Column(Name = "VL_ACREC_BOLETO")]
		public decimal ValorAcrescimoBoleto { get; set; }

		[Column(Name = "VL_LIMITE")]
		public decimal ValorLimite { get; set; }

		[Column(Name = "VL_SALDO_INDICE")]
		public decimal ValorSaldoIndice { get; set; }

		/// <summary>
		/// ValorSaldo is a stored column, not derived here from any movement.
		/// </summary>
		[Column(Name = "VL_SALDO")]
		public decimal ValorSaldo { get; set; }

		[Column(Name = "X_ATIVO")]
		public bool XAtivo { get; set; }

		[Column(Name = "X_GERA_MOV")]
		public bool XGeraMovimentacao { get; set; }

		[Column(Name = "X_EXIBE_FLUXO_CAIXA")]
		public bool XExibeFluxoCaixa { get; set; }

		[Column(Name = "DS_RELATORIO")]
		public string DescricaoRelatorio { get; set; }

		[Column(Name = "X_TRANSITORIA")]
		public bool XTransitoria { get; set; }

		[Column(Name = "X_CONTA_ADIANTAMENTO")]
		public bool XContaAdiantamento { get; set; }
		[Column(Name = "X_CONTA_ADIANTAMENTO_CLIENTE")]
		public bool XContaAdiantamentoCliente { get; set; }
		[Column(Name = "X_EXIBIR_TODAS_FILIAIS")]
		public bool XExibirTodasFiliais { get; set; }
		[Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
		public int NumeroDiasDescontoBoleto { get; set; }
		[Column(Name = "NR_REDE_TEF")]
		public int NumeroRedeTef { get; set; }
		[Column(Name = "CD_IMPORTACAO")]
		public int CodigoImportacao { get; set; }
		[Column(Name = "NR_CONVENIO_DDA")]
		public int NumeroConvenioDDA { get; set; }
		[Column(Name = "X_CONTA_DDA")]
		public bool XContaDDA { get; set; }
		[Column(Name = "NR_LAYOUT_DDA")]
		public int NumeroLayoutDDA { get; set; }

        /// <summary>
        /// Unlike the numeric columns above, this string may hold null.
        /// </summary>
        [Column(Name = "DS_PARAM_MOVIMENTO")]
        public string DescricaoParametroMovimento { get; set; }

		#endregion
	}
}
