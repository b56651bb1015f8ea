/*
 * Maps each row of TBL_CME to a plain LINQ to SQL entity. The Table attribute binds the class to
 * the table, and each Column attribute binds one property to one column by name, so a DataContext
 * can query, insert and update rows through a Table<CME>. The class holds no logic, no
 * associations and no version member, and the DataContext turns property reads and writes into
 * SQL. Nullable members (int? and string) stand for columns that may hold NULL. The int, bool,
 * decimal and DateTime members need a value in every row that is read.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades
{
	/// <summary>
	/// Columns are matched by the Name strings, not by property names, so renaming a property
	/// leaves the SQL unchanged, while a Name that differs from a real column makes queries fail
	/// when they run. No member sets UpdateCheck and none is a version member, so on SubmitChanges
	/// every original column value goes into the update's WHERE clause; if another session changed
	/// any of them since the read, the update matches no row and a ChangeConflictException is
	/// raised.
	/// </summary>
	[Table(Name = "TBL_CME")]
	public class CME
	{
		/// <summary>
		/// The DataContext uses this key to track identity and to target updates and deletes. It
		/// has no IsDbGenerated flag, so on insert the value the caller set is sent as is, and no
		/// generated value is read back.
		/// </summary>
		[Column(Name = "CD_CME", IsPrimaryKey = true)]
		public int cdCme { get; set; }
		[Column(Name = "CD_TRANSACAO")]
		public int cdTransacao { get; set; }
		[Column(Name = "CD_CFOP_CONTRIBUINTE")]
		public int cdCfopContribuinte { get; set; }
		[Column(Name = "CD_CFOP_NAO_CONTRIBUINTE")]
		public int cdCfopNaoContribuinte { get; set; }
		[Column(Name = "CD_CFOP_SERVICO")]
		public int? cdCfopServico { get; set; }
		[Column(Name = "CD_CFOP_ECF")]
		public int? cdCfopEcf { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int cdUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int cdUsuarioat { get; set; }
		[Column(Name = "CD_TABELA_CONTABIL")]
		public int? cdTabelaContabil { get; set; }
		/// <summary>
		/// Strings default to null and no CanBeNull is set, so they map as nullable columns and an
		/// unset string is stored as NULL, not as an empty string.
		/// </summary>
		[Column(Name = "DS_SITTRIBUTARIA")]
		public string dsSittributaria { get; set; }
		[Column(Name = "DS_CME")]
		public string dsCme { get; set; }
		[Column(Name = "DS_EXTENSAO_CONTABIL")]
		public string dsExtensaoContabil { get; set; }
		/// <summary>
		/// An unset DateTime holds DateTime.MinValue, and that is what an insert sends for
		/// dtCadastro or dtAtualizacao unless the caller fills them in; nothing in this class sets
		/// them.
		/// </summary>
		[Column(Name = "DT_CADASTRO")]
		public DateTime dtCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime dtAtualizacao { get; set; }
		/// <summary>
		/// Every X_ column maps to a non-nullable bool, so a NULL in any of them stops the row from
		/// loading, and a new entity sends false for each flag it leaves unset.
		/// </summary>
		[Column(Name = "X_ESTOQUE")]
		public bool xEstoque { get; set; }
		[Column(Name = "X_ATIVO")]
		public bool xAtivo { get; set; }
		[Column(Name = "X_IPI")]
		public bool xIpi { get; set; }
		[Column(Name = "X_ICMS_CONTRIBUINTE")]
		public bool xIcmsContribuinte { get; set; }
		[Column(Name = "X_ICMS_NAO_CONTRIBUINTE")]
		public bool xIcmsNaoContribuinte { get; set; }
		[Column(Name = "X_ICMS_RECUPERAR")]
		public bool xIcmsRecuperar { get; set; }
		[Column(Name = "X_SITTRIBUTARIA")]
		public bool xSittributaria { get; set; }
		[Column(Name = "X_FATURAMENTO")]
		public bool xFaturamento { get; set; }
		[Column(Name = "X_REDICMS")]
		public bool xRedicms { get; set; }
		[Column(Name = "X_DIFALIQUOTA")]
		public bool xDifaliquota { get; set; }
		[Column(Name = "X_COFINS")]
		public bool xCofins { get; set; }
		[Column(Name = "X_PIS")]
		public bool xPis { get; set; }
		[Column(Name = "X_CUSTO_MEDIO")]
		public bool xCustoMedio { get; set; }
		[Column(Name = "X_ZONA_FRANCA")]
		public bool xZonaFranca { get; set; }
		[Column(Name = "X_IPI_BICMS")]
		public bool xIpiBicms { get; set; }
		[Column(Name = "X_FUNRURAL")]
		public bool xFunrural { get; set; }
		[Column(Name = "X_IRRF")]
		public bool xIrrf { get; set; }
		/// <summary>
		/// nrModBc and nrModBcst have no range check here; whatever integer the caller sets is
		/// written.
		/// </summary>
		[Column(Name = "NR_MOD_BC")]
		public int nrModBc { get; set; }
		[Column(Name = "NR_MOD_BCST")]
		public int nrModBcst { get; set; }
		[Column(Name = "X_CONTABILIDADE")]
		public bool xContabilidade { get; set; }
		[Column(Name = "CD_SITTRIBUTARIA_IPI_ENTRADA")]
		public int? cdSittributariaIpiEntrada { get; set; }
		[Column(Name = "CD_SITTRIBUTARIA_IPI_SAIDA")]
		public int? cdSittributariaIpiSaida { get; set; }
		[Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
		public int? cdSittributariaPisCofinsEntrada { get; set; }
		[Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
		public int? cdSittributariaPisCofinsSaida { get; set; }
		[Column(Name = "X_INFORMAR_CONTA_CTB_ENTRADAS")]
		public bool xInformarContaCtbEntradas { get; set; }
		[Column(Name = "X_II")]
		public bool xIi { get; set; }
		[Column(Name = "CD_INTF_BASE_ICMS")]
		public int cdIntfBaseIcms { get; set; }
		[Column(Name = "CD_INTF_DIF_BICMS_VLCONTABIL")]
		public int cdIntfDifBicmsVlcontabil { get; set; }
		[Column(Name = "X_PRE_EMPREGO")]
		public bool xPreEmprego { get; set; }
		[Column(Name = "X_CALC_PRECO_VENDA_MARKUP")]
		public bool xCalcPrecoVendaMarkup { get; set; }
		[Column(Name = "X_ROYALTIE")]
		public bool xRoyaltie { get; set; }
		[Column(Name = "DS_EXTENSAO_CONTABIL_AVISTA")]
		public string dsExtensaoContabilAvista { get; set; }
		[Column(Name = "X_REGRA_VENDA_SUBGRUPO")]
		public bool xRegraVendaSubgrupo { get; set; }
		[Column(Name = "X_CSLL")]
		public bool xCsll { get; set; }
		[Column(Name = "X_INSS")]
		public bool xInss { get; set; }
		[Column(Name = "CD_TIPO_BASE_INSS")]
		public int cdTipoBaseInss { get; set; }
		[Column(Name = "X_EXIBIR_REL_FISCAL")]
		public bool xExibirRelFiscal { get; set; }
		[Column(Name = "X_VENDA_ORDEM")]
		public bool xVendaOrdem { get; set; }
		[Column(Name = "CD_TIPO_DOCUMENTO_VENDA_ORDEM")]
		public int? cdTipoDocumentoVendaOrdem { get; set; }
		[Column(Name = "X_SCANC")]
		public bool xScanc { get; set; }
		[Column(Name = "X_ISIMP")]
		public bool xIsimp { get; set; }
		[Column(Name = "NR_OPERACAO_ANP")]
		public string nrOperacaoAnp { get; set; }
		[Column(Name = "NR_OPERACAO_ANP_NAO_REGULADO")]
		public string nrOperacaoAnpNaoRegulado { get; set; }
		[Column(Name = "X_MOSTRAR_LMP")]
		public bool xMostrarLmp { get; set; }
		[Column(Name = "NR_BASE_ICMSST_SCANC")]
		public int nrBaseIcmsstScanc { get; set; }
		[Column(Name = "X_VENDA_FORA")]
		public bool xVendaFora { get; set; }
		[Column(Name = "CD_TABELA_CONTABIL_APRAZO")]
		public int? cdTabelaContabilAprazo { get; set; }
		[Column(Name = "X_MOVIMENTA_LIMITE_CREDITO")]
		public bool xMovimentaLimiteCredito { get; set; }
		[Column(Name = "X_DIFERIMENTO_PARCIAL_ICMS")]
		public bool xDiferimentoParcialIcms { get; set; }
		/// <summary>
		/// nrPercentualDiferido is a required decimal, so an unset value writes 0, and no DbType is
		/// given, so the existing column's precision and scale decide how it is stored.
		/// </summary>
		[Column(Name = "NR_PERCENTUAL_DIFERIDO")]
		public decimal nrPercentualDiferido { get; set; }
		[Column(Name = "X_ZERA_BASE_VALOR_ICMS")]
		public bool xZeraBaseValorIcms { get; set; }
		[Column(Name = "X_EXPORTACAO")]
		public bool xExportacao { get; set; }
		[Column(Name = "X_CREDITA_IPI")]
		public bool xCreditaIpi { get; set; }
		[Column(Name = "X_DESABILITA_CALCULO_IMPOSTOS")]
		public bool xDesabilitaCalculoImpostos { get; set; }
		[Column(Name = "X_TOTAL_PRODUTO_NFE")]
		public bool xTotalProdutoNfe { get; set; }
		/// <summary>
		/// cdEmpresa is nullable in this entity, while CereaisMovimentoEntradaSaida maps its
		/// CD_EMPRESA as a required int.
		/// </summary>
		[Column(Name = "CD_EMPRESA")]
		public int? cdEmpresa { get; set; }
		[Column(Name = "CD_CME_DUPLICADA")]
		public int? cdCmeDuplicada { get; set; }
		/// <summary>
		/// These two codes are held as text, so leading zeros are kept and comparisons are by
		/// string, not by number.
		/// </summary>
		[Column(Name = "CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
		public string cdTabelaSpedTipoCreditoPisCofins { get; set; }
		[Column(Name = "CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
		public string cdTabelaSpedTipoDebitoPisCofins { get; set; }
		[Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
		public bool xExibirRelFaturamento { get; set; }
		[Column(Name = "X_IPI_BICMSST")]
		public bool xIpiBicmsst { get; set; }
		/// <summary>
		/// The DS_REGRA_ members are plain strings; nothing in this class parses or checks their
		/// content.
		/// </summary>
		[Column(Name = "DS_REGRA_CUSTO_FINAL")]
		public string dsRegraCustoFinal { get; set; }
		[Column(Name = "X_DEDUZIR_ICMS_NORMAL_ZERA_BASE_VALOR_ICMS")]
		public bool xDeduzirIcmsNormalZeraBaseValorIcms { get; set; }
		[Column(Name = "X_ATUALIZA_VALOR_REPOSICAO")]
		public bool xAtualizaValorReposicao { get; set; }
		[Column(Name = "X_FRETE_BICMS")]
		public bool xFreteBicms { get; set; }
		[Column(Name = "NR_TRIBUTACAO_ISSQN")]
		public int nrTributacaoIssqn { get; set; }
		[Column(Name = "X_OUTROS_VALORES_BICMS")]
		public bool xOutrosValoresBicms { get; set; }
		[Column(Name = "DS_REGRA_OBS_NF")]
		public string dsRegraObsNf { get; set; }
		[Column(Name = "DS_REGRA_BASE_ICMS")]
		public string dsRegraBaseIcms { get; set; }
		[Column(Name = "X_PAUTA_SOMENTE_BICMSST")]
		public bool xPautaSomenteBicmsst { get; set; }
		[Column(Name = "X_FRETE_BIPI")]
		public bool xFreteBipi { get; set; }
		[Column(Name = "X_ICMS_TOTAL_NF")]
		public bool xIcmsTotalNf { get; set; }
		[Column(Name = "X_DEDUZIR_ICMS_NORMAL_VALOR_ICMS_ST")]
		public bool xDeduzirIcmsNormalValorIcmsSt { get; set; }
		[Column(Name = "DS_REGRA_OBS_ITEM")]
		public string dsRegraObsItem { get; set; }
		[Column(Name = "DS_REGRA_BASE_ICMSST")]
		public string dsRegraBaseIcmsst { get; set; }
		[Column(Name = "DS_REGRA_VALOR_ICMS")]
		public string dsRegraValorIcms { get; set; }
		[Column(Name = "X_IMPORTAR_IMPOSTOS_IPI_XML_NFE")]
		public bool xImportarImpostosIpiXmlNfe { get; set; }
		[Column(Name = "X_PIS_COFINS_POR_QUANTIDADE")]
		public bool xPisCofinsPorQuantidade { get; set; }
		[Column(Name = "X_IPI_BASE_PIS")]
		public bool xIpiBasePis { get; set; }
		[Column(Name = "X_IPI_BASE_COFINS")]
		public bool xIpiBaseCofins { get; set; }
		[Column(Name = "X_FRETE_BASE_PIS")]
		public bool xFreteBasePis { get; set; }
		[Column(Name = "X_FRETE_BASE_COFINS")]
		public bool xFreteBaseCofins { get; set; }
	}
}
