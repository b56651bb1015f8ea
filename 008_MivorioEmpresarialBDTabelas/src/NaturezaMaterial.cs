/*
 * Maps each row of TBL_CME to a NaturezaMaterial object through LinqToDB attributes, keyed by
 * CD_CME. The properties hold tax and accounting settings: situation codes, CFOP codes, accounting
 * table codes, an enum transaction code and many bool switches from X_ columns. Queries are
 * written against the property names, and LinqToDB translates them to the column names in each
 * Column attribute.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
    using System;
    using Mivorio.Empresarial.BD.Enumeradores;
    using LinqToDB.Mapping;
	
	[Table(Name="TBL_CME")]
	public class NaturezaMaterial : TabelaBase
	{
        /// <summary>
        /// This is the only column marked IsPrimaryKey, so update and delete by object match on
        /// this value alone.
        /// </summary>
        [Column(Name = "CD_CME", IsPrimaryKey = true)]
        public int Codigo { get; set; }	

		[Column(Name="DS_CME")]
		public String Descricao { get; set; }
		
		/// <summary>
		/// The two SPED codes and the PIS output situation code are strings, while the other
		/// situation codes are Nullable&lt;int&gt;. Filters on these three must compare against
		/// text, not numbers.
		/// </summary>
		[Column(Name="CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
		public String CodigoTabelaSpedTipoCreditoPisCofins { get; set; }

		[Column(Name="CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
        public String CodigoTabelaSpedTipoDebitoPisCofins { get; set; }
		
		/// <summary>
		/// Nullable&lt;int&gt; lets a row leave the IPI situation unset. Plain int columns such as
		/// NumeroTributacaoIssQn below have no null state.
		/// </summary>
		[Column(Name="CD_SITTRIBUTARIA_IPI_ENTRADA")]
		public Nullable<int> CodigoSituacaoTributariaIpiEntrada { get; set; }
		
		[Column(Name="CD_SITTRIBUTARIA_IPI_SAIDA")]
		public Nullable<int> CodigoSituacaoTributariaIpiSaida { get; set; }
		
		[Column(Name="NR_TRIBUTACAO_ISSQN")]
		public int NumeroTributacaoIssQn { get; set; }
		
		[Column(Name="CD_CFOP_CONTRIBUINTE")]
		public int CodigoCfopContribuinte { get; set; }
		
		[Column(Name="CD_CFOP_NAO_CONTRIBUINTE")]
		public int CodigoCfopNaoContribuinte { get; set; }
		
		[Column(Name="DS_SITTRIBUTARIA")]
		public String SituacaoTributaria { get; set; }
		
		[Column(Name="CD_SITTRIBUTARIA_PIS_SAIDA")]
		public String CodigoSituacaoTributariaPisSaida { get; set; }
		
		[Column(Name="CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
		public Nullable<int> CodigoSituacaoTributariaPisCofinsSaida { get; set; } 
		
		[Column(Name="CD_SITTRIBUTARIA_COFINS_SAIDA")]
		public Nullable<int> CodigoSituacaoTributariaCofinsSaida { get; set; }
		
		[Column(Name="DS_EXTENSAO_CONTABIL")]
		public String DescricaoExtensaoContabil { get; set; }
		
		[Column(Name="DS_EXTENSAO_CONTABIL_AVISTA")]
		public String DescricaoExtensaoContabilVista { get; set; }
		
		[Column(Name="CD_OPERACAO_FISCAL")]
		public int CodigoOpercaoFiscal { get; set; }
		
		[Column(Name="CD_ANTECIPACAO")]
		public int CodigoAntecipacao { get; set; }
		
		/// <summary>
		/// Typed as the ETransacaoNatureza enum, so LinqToDB converts between the stored column
		/// value and enum members according to that enum's own mapping.
		/// </summary>
		[Column(Name="CD_TRANSACAO")]
		public Enumeradores.ETransacaoNatureza CodigoTransacao { get; set; }
		
		/// <summary>
		/// From here on, the X_ columns are bool switches, and their storage format is left to
		/// LinqToDB and the provider.
		/// </summary>
		[Column(Name="X_CREDITA_ICMS_ST")]
		public bool CreditaIcmsSt { get; set; }
		
		[Column(Name="X_CREDITA_IPI")]
		public bool CreditaIPI { get; set; }
		
		[Column(Name="X_CREDITA_ICMS")]
		public bool CreditaIcms { get; set; }
		
		[Column(Name="X_CALC_PRECO_VENDA_MARKUP")]
		public bool CalcularPrecoVendaMarkup { get; set; }
		
		[Column(Name="CD_TABELA_CONTABIL")]
		public Nullable<int> CodigoTabelaContabil { get; set; }
		
		[Column(Name="CD_INTF_BASE_ICMS")]
		public int CodigoInternoFiscalBaseIcms { get; set; }
		
		[Column(Name="CD_INTF_DIF_BICMS_VLCONTABIL")]
		public int CodigoInternoFiscalDifBaseIcmsValorContabil { get; set; }
		
		[Column(Name="CD_SITTRIBUTARIA_ISS")]
		public Nullable<int> CodigoSituacaoTributariaIss { get; set; }
		
		[Column(Name="CD_TABELA_CONTABIL_APRAZO")]
		public Nullable<int> CodigoTabelaContabilAPrazo { get; set; }
		
		[Column(Name="NR_TIPO_IMPOSTO_INTEGRACAO")]
		public int NumeroTipoImpostoIntegracao { get; set; }
		
		[Column(Name="X_SITTRIBUTARIA")]
		public bool CalcularSubstituicaoTributaria { get; set; }
		
		[Column(Name="X_DEDUZIR_ICMS_DESONERADO")]
		public bool DeduzirIcmsDesonerado { get; set; }
		
		[Column(Name="X_ICMS_DESONERADO")]
		public bool IcmsDesonerado { get; set; }
		
		[Column(Name="X_GERAR_IMPOSTOS_RETIDOS")]
		public bool GerarImpostosRetidos { get; set; }
		
		[Column(Name="X_DEDUZIR_ICMS_NORMAL_VALOR_ICMS_ST")]
		public bool DeduzirIcmsNormalValorIcmsSt { get; set; }
		
		/// <summary>
		/// Each total flag maps its own column, so each component added to the invoice total is
		/// switched independently.
		/// </summary>
		[Column(Name="X_SOMAR_PIS_TOTAL_NF")]
		public bool SomarPisTotalNf { get; set; }
		
		[Column(Name="X_SOMAR_COFINS_TOTAL_NF")]
		public bool SomarCofinsTotalNf { get; set; }
		
		[Column(Name="X_ICMS_TOTAL_NF")]
		public bool SomarICMSTotalNf { get; set; }
		
		[Column(Name="X_II_TOTAL_NF")]
		public bool SomarValorImportacaoTotalNf { get; set; }
		
		/// <summary>
		/// Property names here differ from the column names, so raw SQL must use X_ESTOQUE and
		/// X_CONTABILIDADE.
		/// </summary>
		[Column(Name="X_ESTOQUE")]
		public bool MovimentaEstoque { get; set; }
		
		[Column(Name="X_CONTABILIDADE")]
		public bool IntegrarContabilidade { get; set; }
		
		[Column(Name="X_AFRMM_TOTAL_NF")]
		public bool SomaAfrmmTotalNota { get; set; }
    }
}
