/*
 * Maps each row of TMP_FINANCEIRO_DDA_REMESSA to one object for LINQ to SQL, using Table and
 * Column attributes that set only a name. Every property is a string, including the columns with
 * DT_, VL_, NR_ and X_ prefixes, so whoever reads or fills an object must parse these values into
 * any other type. No column is marked IsPrimaryKey. The class has no behaviour beyond its
 * auto-properties.
 */
using System.Data.Linq;
		using System.Data.Linq.Mapping;

/// <summary>
/// The Name string, not the class name, binds this type to its table, so the string must match the
/// table exactly.
/// </summary>
[System.Data.Linq.Mapping.Table(Name = "TMP_FINANCEIRO_DDA_REMESSA")]
public sealed class TmpFinanceiroDdaRemessa
{
	/// <summary>
	/// Company columns come first. Each property is its column name in camel case, but LINQ to SQL
	/// binds by the Name string, so renaming a property does not change which column it maps.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "CD_EMPRESA")]
	public string cdEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_USUARIO")]
	public string cdUsuario { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_CIDADE")]
	public string cdCidade { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CPFCNPJ_EMPRESA")]
	public string nrCpfcnpjEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_NOME_EMPRESA")]
	public string dsNomeEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_FILIAL")]
	public string cdFilial { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_FILIAL")]
	public string dsFilial { get; set; }
	/// <summary>
	/// The company mailbox column has a DS_ prefix, while the supplier one further down is
	/// NR_CAIXAPOSTAL_FORNECEDOR. The property names follow their columns, so they differ as well.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "DS_CAIXAPOSTAL_EMPRESA")]
	public string dsCaixapostalEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_ENDERECO_EMPRESA")]
	public string dsEnderecoEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_NUMERO_EMPRESA")]
	public string nrNumeroEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_COMPLEMENTO_EMPRESA")]
	public string dsComplementoEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_BAIRRO_EMPRESA")]
	public string dsBairroEmpresa { get; set; }
	/// <summary>
	/// The company's city and state sit beside its address, while the supplier's city and state
	/// columns come near the end of the class.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "DS_CIDADE_EMPRESA")]
	public string dsCidadeEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CEP_EMPRESA")]
	public string nrCepEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_UF_EMPRESA")]
	public string dsUfEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_LANCAMENTO")]
	public string cdLancamento { get; set; }
	/// <summary>
	/// AuditoriaDiaria maps DT_EVIDENCIA to DateTime, but the DT_ columns here are strings, so an
	/// in-memory comparison works on text rather than on time.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "DT_EMISSAO")]
	public string dtEmissao { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DT_LANCAMENTO")]
	public string dtLancamento { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_DOCUMENTO")]
	public string nrDocumento { get; set; }
	/// <summary>
	/// NR_PARCELAS and NR_PARCELA further down are separate columns with near-identical property
	/// names, and setting one leaves the other untouched.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "NR_PARCELAS")]
	public string nrParcelas { get; set; }
	/// <summary>
	/// Amounts arrive as strings, so arithmetic needs a parse first, and the culture used for that
	/// parse decides which decimal separator is accepted.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "VL_TITULO")]
	public string vlTitulo { get; set; }
	/// <summary>
	/// X_ flags are strings here, whereas AuditoriaDiaria maps X_EVIDENCIA to bool. Nothing in this
	/// class limits which values they may hold.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "X_GEROU_PARCELAS")]
	public string xGerouParcelas { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_HISTORICO")]
	public string cdHistorico { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_MOEDA")]
	public string cdMoeda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_PARCELA")]
	public string nrParcela { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DT_VENCIMENTO")]
	public string dtVencimento { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_PARCELA")]
	public string vlParcela { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_SALDO")]
	public string vlSaldo { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_ID")]
	public string cdId { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_LINHA_DIGITAVEL")]
	public string dsLinhaDigitavel { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_CODIGO_BARRA")]
	public string dsCodigoBarra { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_JUROS_CALCULADO")]
	public string vlJurosCalculado { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_MULTA_CALCULADO")]
	public string vlMultaCalculado { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_DESCONTO_CALCULADO")]
	public string vlDescontoCalculado { get; set; }
	/// <summary>
	/// X_GEROU_DDA and X_GERA_DDA, ten lines below, are distinct columns whose names differ in a
	/// single word, so check which one a query needs.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "X_GEROU_DDA")]
	public string xGerouDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DT_GEROU_DDA")]
	public string dtGerouDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_CARTEIRA")]
	public string cdCarteira { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_CARTEIRA")]
	public string dsCarteira { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_ABREVIACAO")]
	public string dsAbreviacao { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "X_GERA_DDA")]
	public string xGeraDda { get; set; }
	/// <summary>
	/// CD_CONTA_CORRENTE_DDA and CD_CONTA_CORRENTE are independent columns, and nothing here copies
	/// one into the other.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "CD_CONTA_CORRENTE_DDA")]
	public string cdContaCorrenteDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_CONTA_CORRENTE")]
	public string cdContaCorrente { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_CONTA_CORRENTE_EMPRESA")]
	public string dsContaCorrenteEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_TEXTO_BOLETO")]
	public string dsTextoBoleto { get; set; }
	/// <summary>
	/// Company bank data keeps the bank, agency and account numbers in columns separate from their
	/// DV columns, so each number and its digit are read and written on their own.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "CD_BACEN_EMPRESA")]
	public string cdBacenEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_BANCO_EMPRESA")]
	public string nrBancoEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_BANCO_DV_EMPRESA")]
	public string nrBancoDvEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_BANCO_EMPRESA")]
	public string dsBancoEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_AGENCIA_EMPRESA")]
	public string nrAgenciaEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_AGENCIA_DV_EMPRESA")]
	public string nrAgenciaDvEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CONTACORRENTE_EMPRESA")]
	public string nrContacorrenteEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CONTACORRENTE_DV_EMPRESA")]
	public string nrContacorrenteDvEmpresa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CONVENIO_DDA")]
	public string nrConvenioDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "X_CONTA_DDA")]
	public string xContaDda { get; set; }
	/// <summary>
	/// Supplier columns resemble the company block but come in a different order. They have
	/// NR_BANCO_DV_FORNECEDOR but lack the agency and account DV columns that the company block
	/// has.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "CD_FORNECEDOR")]
	public string cdFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CPFCNPJ_FORNECEDOR")]
	public string nrCpfcnpjFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_FORNECEDOR")]
	public string dsFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CAIXAPOSTAL_FORNECEDOR")]
	public string nrCaixapostalFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_ENDERECO_FORNECEDOR")]
	public string dsEnderecoFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_NUMERO_FORNECEDOR")]
	public string nrNumeroFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_COMPLEMENTO_FORNECEDOR")]
	public string dsComplementoFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_BAIRRO_FORNECEDOR")]
	public string dsBairroFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CEP_FORNECEDOR")]
	public string nrCepFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_BACEN_FORNECEDOR")]
	public string cdBacenFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_BANCO_FORNECEDOR")]
	public string nrBancoFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_BANCO_DV_FORNECEDOR")]
	public string nrBancoDvFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_BANCO_FORNECEDOR")]
	public string dsBancoFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_CONTA_FORNECEDOR")]
	public string cdContaFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_AGENCIA_FORNECEDOR")]
	public string nrAgenciaFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_CONTA_FORNECEDOR")]
	public string nrContaFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "X_UTILIZA_DDA_FORNECEDOR")]
	public string xUtilizaDdaFornecedor { get; set; }
	/// <summary>
	/// Like every column here, this one may be null, because the attribute leaves CanBeNull at its
	/// default of true.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "DT_GERACAO_REMESSA")]
	public string dtGeracaoRemessa { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_ID_CONTA_ANALISE_CREDITO_DDA")]
	public string cdIdContaAnaliseCreditoDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "X_UTILIZA_CC_ENTIDADE")]
	public string xUtilizaCcEntidade { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_DV")]
	public string nrDv { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "NR_MODALIDADE_PAGAMENTO")]
	public string nrModalidadePagamento { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_FORMA_PAGAMENTO_DDA")]
	public string dsFormaPagamentoDda { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "X_CONTA_POUPANCA")]
	public string xContaPoupanca { get; set; }
	/// <summary>
	/// EMAIL_FORNECEDOR has no type prefix, unlike the other columns, and the property follows it
	/// as emailFornecedor.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "EMAIL_FORNECEDOR")]
	public string emailFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_CIDADE_FORNECEDOR")]
	public string dsCidadeFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DS_UF_FORNECEDOR")]
	public string dsUfFornecedor { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "DT_PAGAMENTO")]
	public string dtPagamento { get; set; }
	/// <summary>
	/// Both of these amounts are strings like every other value, so combining them with other
	/// amounts needs each one parsed first.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "VL_VALOR_INSS")]
	public string vlValorInss { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "VL_VALOR_OUTRAS_ENTIDADES")]
	public string vlValorOutrasEntidades { get; set; }
	[System.Data.Linq.Mapping.Column(Name = "CD_ENTIDADE_FAVORECIDO")]
	public string cdEntidadeFavorecido { get; set; }
	/// <summary>
	/// This property name departs from the pattern, so a search for nrUltimaRemessaDda will miss
	/// it. The Name string still binds it to NR_ULTIMA_REMESSA_DDA.
	/// </summary>
	[System.Data.Linq.Mapping.Column(Name = "NR_ULTIMA_REMESSA_DDA")]
	public string numeroUltimaRemessaDDA { get; set; }
}
