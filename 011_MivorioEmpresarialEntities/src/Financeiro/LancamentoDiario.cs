/*
 * LINQ to SQL maps this class to TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS, one row per
 * daily account entry, keyed by CD_LANCAMENTO. Amounts are split into ValorEntrada and ValorSaida
 * rather than held as one signed value. Optional links tie the entry to accounts, billing, other
 * or purchase notes, currency, management account, cash register and data origin, and each link
 * stays null when it does not apply. Like ContaCorrenteTransferencia, the class implements
 * IMovimentacao as well as IEntidadeBase.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Faturamento;



namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS")]
	public class LancamentoDiario : IEntidadeBase, IMovimentacao
	{
		#region PROPRIEDADES

        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }
		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }
		[Column(Name = "CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }
		/// <summary>
		/// The main, entry and exit account codes are all nullable, so an entry may reference any
		/// combination of them.
		/// </summary>
		[Column(Name = "CD_CONTA_CORRENTE")]
		public int? CodigoContaCorrente { get; set; }
		[Column(Name = "CD_CONTA_ENTRADA")]
		public int? CodigoContaCorrenteEntrada { get; set; }
		/// <summary>
		/// The three note references map CD_NOTA_FATURAMENTO, CD_NOTA and CD_ENTRADA_COMPRA; the
		/// property names do not mirror these column names.
		/// </summary>
		[Column(Name = "CD_NOTA_FATURAMENTO")]
		public int? CodigoNotaFaturamento { get; set; }
		[Column(Name = "CD_NOTA")]
		public int? CodigoOutrasNotas { get; set; }
		[Column(Name = "CD_ENTRADA_COMPRA")]
		public int? CodigoNotaEntrada { get; set; }
		[Column(Name = "CD_MOEDA")]
		public int? CodigoMoeda { get; set; }
		[Column(Name = "CD_HISTORICO")]
		public int CodigoHistorico { get; set; }
		/// <summary>
		/// DataLancamento and DataContabil are separate non-nullable dates and are stored as given.
		/// </summary>
		[Column(Name = "DT_LANCAMENTO")]
		public DateTime DataLancamento { get; set; }
		[Column(Name = "DT_CONTABIL")]
		public DateTime DataContabil { get; set; }
		[Column(Name = "NR_DOCUMENTO")]
		public string NumeroDocumento { get; set; }
		/// <summary>
		/// Both amount columns are non-nullable; an entry normally fills one and leaves the other
		/// at 0.
		/// </summary>
		[Column(Name = "VL_SAIDA")]
		public decimal ValorSaida { get; set; }
		[Column(Name = "VL_ENTRADA")]
		public decimal ValorEntrada { get; set; }
		/// <summary>
		/// ContaCorrenteSaida has no Codigo prefix but is the CD_CONTA_SAIDA account code.
		/// </summary>
		[Column(Name = "CD_CONTA_SAIDA")]
		public int? ContaCorrenteSaida { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
		[Column(Name = "DS_REFERENTE")]
		public string Referente { get; set; }
		[Column(Name = "DS_OBS")]
		public string Observacao { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }
		[Column(Name = "CD_CONTA_GERENCIAL")]
		public int? CodigoContaGerencial { get; set; }
		[Column(Name = "CD_CAIXA")]
		public int? CodigoCaixa { get; set; }
		/// <summary>
		/// The integration status is a non-nullable int, so new objects carry 0 until it is set.
		/// </summary>
		[Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
		public int CodigoStatusIntegracaoMivorio { get; set; }

		#endregion
	}
}
