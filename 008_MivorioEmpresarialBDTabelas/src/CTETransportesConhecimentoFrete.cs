/*
 * Maps a row of TBL_TRANSPORTES_CONHECIMENTO_FRETE through LinqToDB, and links it to two Entidade
 * rows, a Carteira and a FinanceiroFormaPagamento through associations. Read-only properties reach
 * into those associations for names and descriptions. LinqToDB fills associations only when a
 * query loads them, so those properties depend on how the caller built the query. Some columns are
 * skipped on insert, on update or on both, so a save does not write back everything a select
 * returns.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas
{
	[Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE")]
	public class CTETransportesConhecimentoFrete : TabelaBase, Ifiltros
	{
		#region " Propriedades "

		/// <summary>
		/// This is the only key column, so updates and deletes locate the row by CD_CONHECIMENTO.
		/// </summary>
		[Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		/// <summary>
		/// Nullable, unlike DataCadastro, so a row can exist without an issue date, while
		/// DataCadastro always holds a value.
		/// </summary>
		[Column(Name = "DT_EMISSAO")]
		public DateTime? DataEmissao { get; set; }

		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "NR_CONHECIMENTO")]
		public string NumeroDocumento { get; set; }

		[Column(Name = "CD_REMETENTE")]
		public int CodigoRemetente { get; set; }

		[Column(Name = "CD_SERIE_NF")]
		public int? CodigoSerieNF { get; set; }

		[Column(Name = "CD_CARTEIRA")]
		public int? CodigoCarteira { get; set; }

		[Column(Name = "VL_TOTAL")]
		public decimal ValorTotal { get; set; }

		[Column(Name = "NR_CHAVE_CTE")]
		public string NumeroChaveCTE { get; set; }

		[Column(Name = "NR_PROTOCOLO_CTE")]
		public string NumeroProtocolo { get; set; }

		[Column(Name = "DS_OBS_GERAIS")]
		public string Complemento { get; set; }

		[Column(Name = "VL_DESCONTO")]
		public decimal ValorDesconto { get; set; }

		[Column(Name = "VL_FRETE")]
		public decimal ValorFrete { get; set; }

		[Column(Name = "VL_PEDAGIO")]
		public decimal ValorPedagio { get; set; }

		[Column(Name = "VL_MERCADORIA_SEGURO")]
		public decimal ValorSeguro { get; set; }

		/// <summary>
		/// Stored as raw bytes. Selecting the whole entity reads this column too, so queries that
		/// need only a few fields can project it out.
		/// </summary>
		[Column(Name = "IM_XML")]
		public byte[] ImagemXml { get; set; }

		[Column(Name = "PR_PIS")]
		public decimal PorcentagemPis { get; set; }

		[Column(Name = "VL_PIS")]
		public decimal ValorPis { get; set; }

		[Column(Name = "CD_FORMA_PAGAMENTO")]
		public int CodigoFormaPagamento { get; set; }

		[Column(Name = "CD_FRETE")]
		public int CodigoFrete { get; set; }

		/// <summary>
		/// Typed as the EStatusLancamento enum rather than int, so LinqToDB converts between the
		/// stored value and enum members on read and write.
		/// </summary>
		[Column(Name = "CD_STATUS_CTE")]
		public Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento CodigoStatusCte { get; set; }

		[Column(Name = "DS_CFOP")]
		public string DescricaoCfop { get; set; }

		[Column(Name = "AL_ICMS")]
		public decimal AliquotaICMS { get; set; }

		[Column(Name = "VL_BASE_ICMS")]
		public decimal ValorBaseIcms { get; set; }

		[Column(Name = "VL_ICMS")]
		public decimal ValorIcms { get; set; }

		[Column(Name = "PR_COFINS")]
		public decimal PercentualCofins { get; set; }

		[Column(Name = "VL_COFINS")]
		public decimal ValorCofins { get; set; }

		[Column(Name = "CD_CME")]
		public int CodigoCme { get; set; }

		[Column(Name = "CD_DESTINATARIO")]
		public int CodigoDestinatario { get; set; }

		[Column(Name = "CD_STATUS_CTE_RETORNO")]
		public int? CodigoStatusCteRetorno { get; set; }

		[Column(Name = "CD_STATUS")]
		public int CodigoStatus { get; set; }

		/// <summary>
		/// SkipOnUpdate means the column is written on insert, but updates leave the stored value
		/// untouched whatever this property holds.
		/// </summary>
		[Column(Name = "CD_MOTORISTA", SkipOnUpdate = true)]
		public int CodigoMotorista { get; set; }

		/// <summary>
		/// Maps CD_SERIE_NF a second time, as a string, and is skipped on both insert and update.
		/// Writes to that column therefore go only through CodigoSerieNF.
		/// </summary>
		[Column(Name = "CD_SERIE_NF", SkipOnUpdate = true, SkipOnInsert = true)]
		public string CodigoSerieNota { get; set; }

		/// <summary>
		/// Skipped on insert and update, so this entity never writes the column and only carries
		/// what a select returns.
		/// </summary>
		[Column(Name = "DS_STATUS_RETORNO_CTE", SkipOnUpdate = true, SkipOnInsert = true)]
		public string DescricaoStatusRetornoCTe { get; set; }

		[Column(Name = "CD_TABELA_CONTABIL")]
		public int? CodigoTabelaContabil { get; set; }

		[Column(Name = "CD_TIPO_CTE")]
		public int CodigoTipoCte { get; set; }

		[Column(Name = "VL_BASE_IBS_MUNICIPAL")]
		public decimal ValorBaseIbsMunicipal { get; set; }

		[Column(Name = "AL_IBS_MUNICIPAL")]
		public decimal AliquotaIbsMunicipal { get; set; }

		[Column(Name = "VL_IBS_MUNICIPAL")]
		public decimal ValorIbsMunicipal { get; set; }

		[Column(Name = "VL_BASE_IBS_ESTADUAL")]
		public decimal ValorBaseIbsEstadual { get; set; }

		[Column(Name = "AL_IBS_ESTADUAL")]
		public decimal AliquotaIbsEstadual { get; set; }

		[Column(Name = "VL_IBS_ESTADUAL")]
		public decimal ValorIbsEstadual { get; set; }

		[Column(Name = "VL_BASE_CBS")]
		public decimal ValorBaseCbs { get; set; }

		[Column(Name = "AL_CBS")]
		public decimal AliquotaCbs { get; set; }

		[Column(Name = "VL_CBS")]
		public decimal ValorCbs { get; set; }

		[Column(Name = "CD_INTERMEDIADOR_PAGAMENTO")]
		public int CodigoIntermediadorPagamento { get; set; }

		[Column(Name = "DS_ID_TRANSACAO_PAGAMENTO")]
		public string IdTransacaoPagamento { get; set; }

		#endregion

		#region " Relacionamentos "

		/// <summary>
		/// Joins CodigoDestinatario to Entidade.Codigo. This property stays null unless the query
		/// loads the association, for example with LoadWith.
		/// </summary>
		[Association(ThisKey = "CodigoDestinatario", OtherKey = "Codigo")]
		public Entidade Destinatario { get; set; }

		[Association(ThisKey = "CodigoRemetente", OtherKey = "Codigo")]
		public Entidade Remetente { get; set; }

		/// <summary>
		/// CodigoCarteira is nullable. When it is null no Carteira can match, so this property
		/// stays null even when the association is loaded.
		/// </summary>
		[Association(ThisKey = "CodigoCarteira", OtherKey = "Codigo")]
		public Carteira Carteira { get; set; }

		/// <summary>
		/// Joins on FinanceiroFormaPagamento.CodigoFormaPagamento rather than on a Codigo property.
		/// </summary>
		[Association(ThisKey = "CodigoFormaPagamento", OtherKey = "CodigoFormaPagamento")]
		public FinanceiroFormaPagamento FormaPagamento { get; set; }

		#endregion

		#region " Metodos "

		/// <summary>
		/// These read-only properties carry no Column attribute, and through ?. they return null
		/// when the related row was not loaded or not found. For example, NomeDestinatario is null
		/// for a query built without LoadWith(x =&gt; x.Destinatario).
		/// </summary>
		public string NomeDestinatario
		{
			get
			{
				return Destinatario?.Nome;
			}
		}

		public string NomeRemetente
		{
			get
			{
				return Remetente?.Nome;
			}
		}

		public string DescricaoCarteira
		{
			get
			{
				return Carteira?.Descricao;
			}
		}

		public string DescricaoFormaPagamento
		{
			get
			{
				return FormaPagamento?.DescricaoFormaPagamento;
			}
		}

		#endregion
	}
}
