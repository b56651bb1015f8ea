/*
 * Maps rows of SEL_EMPRESAS_FILIAIS to objects through LinqToDB attributes. The Table attribute
 * names the source, and each Column attribute binds one property to one column by its exact name,
 * so a rename on either side means changing the attribute string, not the property. The class has
 * no methods or logic: LinqToDB fills and reads the properties, with no checks or conversion
 * beyond what it does for each CLR type. Many values come as a CD_ code column paired with a DS_
 * text column, and nullable value types mark the columns that may hold no value.
 */
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The table name is a literal string, so LinqToDB sends SEL_EMPRESAS_FILIAIS as written. None
    /// of the properties below carries a PrimaryKey or Identity attribute, so this mapping declares
    /// no key of its own.
    /// </summary>
    [LinqToDB.Mapping.Table(Name = "SEL_EMPRESAS_FILIAIS")]
    public class DadosEmpresaFiliais: TabelaBase
    {
        /// <summary>
        /// Non-nullable int, so a new instance that was never filled holds 0. Code that checks
        /// whether a row was loaded cannot tell an unset value from a stored 0 by looking at this
        /// property.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Like CodigoFilial, this is a plain int that starts at 0 on a new object. Each filled
        /// instance carries both codes, so code that looks a row up by branch can filter on the two
        /// together.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// CodigoUsuario and CodigoUsuarioAt map two separate columns. The second shares its AT
        /// suffix with DS_LOGINAT further down, and both are plain ints that default to 0.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an unfilled instance holds DateTime.MinValue rather than null.
        /// DataAtualizacao behaves the same way, so callers comparing these dates should treat
        /// MinValue as never set.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [LinqToDB.Mapping.Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Strings without an initializer start as null on a new instance. Only the last five
        /// string properties in this class default to string.Empty.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }

        /// <summary>
        /// This is the first of many int? code columns. Null means the column holds no value, so
        /// read Value only after HasValue is true. The matching text is in DescricaoCmeDuf, a
        /// separate column that the mapping does not keep in step with this code.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }

        /// <summary>
        /// The six CodigoContaCtb Juro/Desconto/Variacao columns come as Rec and Pag twins. Each is
        /// nullable and independent, so one side can be set while its twin is null. Their DS_
        /// descriptions are mapped a few properties further down.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_JURO_REC")]
        public int? CodigoContaCtbJuroRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_DESCONTO_REC")]
        public int? CodigoContaCtbDescontoRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_VARIACAO_REC")]
        public int? CodigoContaCtbVariacaoRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_JURO_PAG")]
        public int? CodigoContaCtbJuroPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_DESCONTO_PAG")]
        public int? CodigoContaCtbDescontoPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_VARIACAO_PAG")]
        public int? CodigoContaCtbVariacaoPag { get; set; }

        /// <summary>
        /// Mapped as bool even though the property name begins with Numero. The column value
        /// arrives as true or false, not as a count.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_SEG_NR_FORM")]
        public bool NumeroXSegForm { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_NOME_NOTA")]
        public string DescricaoNomeNota { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_JURO_REC")]
        public string DescricaoContaCtbJuroRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_DESCONTO_REC")]
        public string DescricaoContaCtbDescontoRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_VARIACAO_REC")]
        public string DescricaoContaCtbVariacaoRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_JURO_PAG")]
        public string DescricaoContaCtbJuroPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_DESCONTO_PAG")]
        public string DescricaoContaCtbDescontoPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_VARIACAO_PAG")]
        public string DescricaoContaCtbVariacaoPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_UF")]
        public string DescricaoUf { get; set; }

        /// <summary>
        /// Plain int, so a branch object built in code starts at 0 here. Anything that derives a
        /// next number from it works from that 0 until a stored value is loaded.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_ULTIMA_NF_EMITIDA")]
        public int NumeroUltimaNfEmitida { get; set; }

        /// <summary>
        /// Code and description for CME_PADRAO_IMP_ORDEM_COMPRA sit side by side, unlike the
        /// earlier CME pairs. Both columns can be read or changed independently.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CME_PADRAO_IMP_ORDEM_COMPRA")]
        public int? CodigoCmePadraoImpOrdemCompra { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CME_PADRAO_IMP_ORDEM_COMPRA")]
        public string DescricaoCmePadraoImpOrdemCompra { get; set; }

        /// <summary>
        /// Kept as a string, so any leading zeros and formatting characters in the stored text stay
        /// as they are. The class neither normalizes nor validates it.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_CPFCNPJ")]
        public string NumeroCpfcnpj { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CORRENTE_CAIXA")]
        public int? CodigoContaCorrenteCaixa { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_RECEITA_AVISTA")]
        public int? CodigoContaCtbReceitaAvista { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_RECEITA_AVISTA")]
        public string DescricaoContaCtbReceitaAvista { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CORRENTE_CAIXA")]
        public string DescricaoContaCorrenteCaixa { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_RECEITAS")]
        public int? CodigoHistoricoReceitas { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_RECEITAS")]
        public string DescricaoHistoricoReceitas { get; set; }

        /// <summary>
        /// Boolean flags with the X_ prefix map to non-nullable bool, so an unfilled instance
        /// reports false for each. BoolAlterouDadoBanco is the only nullable bool in this class.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_USA_NFE")]
        public bool BoolUsaNfe { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_DANFE_PAI_RET")]
        public bool BoolDanfePaiRet { get; set; }

        /// <summary>
        /// The decimal-place counts are plain ints starting at 0. The Entrada variants further down
        /// are separate columns, so the entry and general settings can differ, for example 3 and 2.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES")]
        public int NumeroCasasDecimaisQuantidades { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO")]
        public int NumeroCasasDecimaisValorUnitario { get; set; }

        /// <summary>
        /// The Resptecnico group spans three columns: a nullable code, its description, and a
        /// CPF/CNPJ string. A null code does not clear the other two, because each column maps on
        /// its own.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_RESPTECNICO")]
        public int? CodigoResptecnico { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_RESPTECNICO")]
        public string DescricaoResptecnico { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_CPFCNPJ_RESPTECNICO")]
        public string NumeroCpfcnpjResptecnico { get; set; }

        /// <summary>
        /// Four nullable historico codes for juro and desconto, each Rec and Pago. Their
        /// descriptions follow right after, in the same order.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_JURO_REC")]
        public int? CodigoHistoricoJuroRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_JURO_PAGO")]
        public int? CodigoHistoricoJuroPago { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_DESCONTOS_REC")]
        public int? CodigoHistoricoDescontosRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_DESCONTOS_PAGO")]
        public int? CodigoHistoricoDescontosPago { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_JURO_REC")]
        public string DescricaoHistoricoJuroRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_JURO_PAGO")]
        public string DescricaoHistoricoJuroPago { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_DESCONTOS_REC")]
        public string DescricaoHistoricoDescontosRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_DESCONTOS_PAGO")]
        public string DescricaoHistoricoDescontosPago { get; set; }

        /// <summary>
        /// The PDV group holds a historico code, an accounting account and a current account as
        /// three nullable ints, followed by their three descriptions. The suprimento and sangria
        /// columns further down repeat the same layout.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_PDV")]
        public int? CodigoHistoricoPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_PDV")]
        public int? CodigoContaContabilPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CORRENTE_PDV")]
        public int? CodigoContaCorrentePdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_PDV")]
        public string DescricaoHistoricoPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_PDV")]
        public string DescricaoContaContabilPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CORRENTE_PDV")]
        public string DescricaoContaCorrentePdv { get; set; }

        /// <summary>
        /// Non-nullable bool, so it reads false on a new object until it is filled from the row.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_USA_CONTROLE_ENTREGA")]
        public bool BoolUsaControleEntrega { get; set; }

        /// <summary>
        /// CodigoCentroCusto and CodigoCentroCustoCmv are separate nullable columns, each with its
        /// own description, so one can be set while the other stays null.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CENTRO_CUSTO")]
        public string DescricaoCentroCusto { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CENTRO_CUSTO_CMV")]
        public int? CodigoCentroCustoCmv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CENTRO_CUSTO_CMV")]
        public string DescricaoCentroCustoCmv { get; set; }

        /// <summary>
        /// The three note-name strings (DS_NOME_NOTA, _OUTRAS and _VENDAS) are separate columns.
        /// None falls back to another inside this class.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_NOME_NOTA_OUTRAS")]
        public string DescricaoNomeNotaOutras { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_NOME_NOTA_VENDAS")]
        public string DescricaoNomeNotaVendas { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_SEAPA")]
        public string NumeroSeapa { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_SUPRIMENTO_PDV")]
        public int? CodigoContaContabilSuprimentoPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_SUPRIMENTO_PDV")]
        public string DescricaoContaContabilSuprimentoPdv { get; set; }

        /// <summary>
        /// Unlike the PDV group, the sangria descriptions come in the order historico, conta
        /// corrente, then conta contabil. Keep each property next to its own Column attribute when
        /// reordering.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_SANGRIA_PDV")]
        public int? CodigoHistoricoSangriaPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_SANGRIA_PDV")]
        public int? CodigoContaContabilSangriaPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CORRENTE_SANGRIA_PDV")]
        public int? CodigoContaCorrenteSangriaPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_SANGRIA_PDV")]
        public string DescricaoHistoricoSangriaPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CORRENTE_SANGRIA_PDV")]
        public string DescricaoContaCorrenteSangriaPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_SANGRIA_PDV")]
        public string DescricaoContaContabilSangriaPdv { get; set; }

        /// <summary>
        /// Int32? is the same type as int?, so this maps just like the earlier nullable codes.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CONTADOR")]
        public Int32? CodigoContador { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTADOR")]
        public string DescricaoContador { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_APURACAO_IPI")]
        public bool BoolApuracaoIpi { get; set; }

        /// <summary>
        /// The address columns are strings, apart from NumeroNumero, which is a nullable integer.
        /// DDD, telephone, fax and CEP stay as text, so leading zeros survive.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_ENDERECO")]
        public string DescricaoEndereco { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_IE")]
        public string NumeroIe { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_INSCMUNICIPAL")]
        public string NumeroInscmunicipal { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_DDD")]
        public string NumeroDdd { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_TELEFONE")]
        public string NumeroTelefone { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_FAX")]
        public string NumeroFax { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_CEP")]
        public string NumeroCep { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_BAIRRO")]
        public string DescricaoBairro { get; set; }

        /// <summary>
        /// Nullable integer, so a number that is not purely digits cannot be held in it. Null means
        /// the column holds no value.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_NUMERO")]
        public Int32? NumeroNumero { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_COMPLEMENTO")]
        public string DescricaoComplemento { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CIDADE")]
        public string DescricaoCidade { get; set; }

        /// <summary>
        /// Int32 is not nullable, so the calculation-method value is 0 on a new instance.
        /// NumeroMetodoCalculoStBase further down follows the same rule.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_METODO_CALCULO_ST")]
        public Int32 NumeroMetodoCalculoSt { get; set; }

        /// <summary>
        /// Optional link to the matching branch code in the Mivorio scheme. CD_EMPRESA_MIVORIO
        /// holds the company-level equivalent.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL_MIVORIO")]
        public Int32? CodigoFilialMivorio { get; set; }

        /// <summary>
        /// Nullable code with its description on the next property, the same pairing used for the
        /// other historico columns.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_DESPESAS")]
        public Int32? CodigoHistoricoDespesas { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_DESPESAS")]
        public string DescricaoHistoricoDespesas { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_ATUALIZA_FICHA_TECNICA_NFENTRADA")]
        public bool BoolAtualizaFichaTecnicaNfentrada { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_METODO_CALCULO_ST_BASE")]
        public Int32 NumeroMetodoCalculoStBase { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_INTEGRACAO_WEBSERVICE")]
        public bool BoolIntegracaoWebservice { get; set; }

        /// <summary>
        /// The URL is a raw string, and the class does no parsing or format check. The flag
        /// BoolIntegracaoWebservice sits just before it in a separate column.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_URL_WEBSERVICE")]
        public string DescricaoUrlWebservice { get; set; }

        /// <summary>
        /// The only bool? here, so it has three states: true, false and null when the column holds
        /// no value. Test it with == true or GetValueOrDefault rather than as a plain bool.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool? BoolAlterouDadoBanco { get; set; }

        /// <summary>
        /// The price-table code and its description map to separate columns, and the class does not
        /// check that they agree.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_TABELA_PRECO")]
        public Int32? CodigoTabelaPreco { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_TABELA_PRECO")]
        public string DescricaoTabelaPreco { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_NOME_VENDA_MATERIAIS")]
        public bool BoolNomeVendaMateriais { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_TEXTO_PROMOCIONAL_PDV")]
        public string DescricaoTextoPromocionalPdv { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_SOFTWARE_NFSE")]
        public string DescricaoSoftwareNfse { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_RENASEM")]
        public string NumeroRenasem { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_DATA_HORA_SAIDA_NF")]
        public bool BoolDataHoraSaidaNf { get; set; }

        /// <summary>
        /// NumeroFormaFaturamentoOrdemServico and NumeroFormaFaturamentoOrcamento are both plain
        /// ints that default to 0. They are independent columns that can hold different values.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_FORMA_FATURAMENTO_ORDEM_SERVICO")]
        public Int32 NumeroFormaFaturamentoOrdemServico { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CODIGO_NFSE")]
        public string DescricaoCodigoNfse { get; set; }

        /// <summary>
        /// Decimal? keeps the column's exact decimal value without binary rounding. Null means no
        /// rate is stored, not a rate of zero, so check HasValue before doing arithmetic.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "AL_ICMS_DENTRO")]
        public Decimal? AliquotaIcmsDentro { get; set; }

        [LinqToDB.Mapping.Column(Name = "AL_ICMS_FORA")]
        public Decimal? AliquotaIcmsFora { get; set; }

        /// <summary>
        /// Plain int that starts at 0 until the row is loaded.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_REGIME_APURACAO_CUSTOS")]
        public Int32 NumeroRegimeApuracaoCustos { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_PLANO_PADRAO_INTEGRACAO_CONTABIL")]
        public bool BoolPlanoPadraoIntegracaoContabil { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA_MIVORIO")]
        public Int32? CodigoEmpresaMivorio { get; set; }

        /// <summary>
        /// Nullable account code with its description below, matching the other CodigoContaCtb and
        /// DescricaoContaCtb pairs.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_PAGAMENTO_AVISTA")]
        public Int32? CodigoContaCtbPagamentoAvista { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_PAGAMENTO_AVISTA")]
        public string DescricaoContaCtbPagamentoAvista { get; set; }

        /// <summary>
        /// The client and supplier advance historico codes come before both descriptions, in the
        /// same client-then-supplier order.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_ADIANTAMENTO_CLIENTE")]
        public Int32? CodigoHistoricoAdiantamentoCliente { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_ADIANTAMENTO_FORNECEDOR")]
        public Int32? CodigoHistoricoAdiantamentoFornecedor { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_ADIANTAMENTO_CLIENTE")]
        public string DescricaoHistoricoAdiantamentoCliente { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_ADIANTAMENTO_FORNECEDOR")]
        public string DescricaoHistoricoAdiantamentoFornecedor { get; set; }

        /// <summary>
        /// BoolAtiva is a plain bool, while X_ATIVA_PESQUISA at the end of the class maps to a
        /// string. The two are different columns with different CLR types.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_ATIVA")]
        public bool BoolAtiva { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_URL_ARMAZENAMENTO_XML")]
        public string DescricaoUrlArmazenamentoXml { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_USA_METODO_INTEGRACAO_WEB")]
        public bool BoolUsaMetodoIntegracaoWeb { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_RAIS_FILIAL")]
        public Int32? CodigoRaisFilial { get; set; }

        /// <summary>
        /// Read as a nullable integer, so callers compare numbers or check for null here rather
        /// than test a true/false flag.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_PAF_ECF")]
        public Int32? BoolPafEcf { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CORRENTE_DEVOLUCAO")]
        public Int32? CodigoContaCorrenteDevolucao { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CORRENTE_DEVOLUCAO")]
        public string DescricaoContaCorrenteDevolucao { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_DEVOLUCAO")]
        public Int32? CodigoHistoricoDevolucao { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_DEVOLUCAO")]
        public string DescricaoHistoricoDevolucao { get; set; }

        /// <summary>
        /// The city and state codes are nullable ints alongside the DS_CIDADE and DS_ESTADO text,
        /// and the class keeps no link between code and text.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CIDADE")]
        public Int32? CodigoCidade { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_ESTADO")]
        public Int32? CodigoEstado { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_ESTADO")]
        public string DescricaoEstado { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_ARMAZENA_XML")]
        public bool BoolArmazenaXml { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public Int32? CodigoAlmoxarifadoPadrao { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_ALMOXARIFADO_PADRAO")]
        public string DescricaoAlmoxarifadoPadrao { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public Int32? CodigoContaCtbReceitaServicosAvista { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public string DescricaoContaCtbReceitaServicosAvista { get; set; }

        /// <summary>
        /// These are separate from the general decimal-place counts above and also default to 0.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_CASAS_DECIMAIS_QUANTIDADES_ENTRADA")]
        public Int32 NumeroCasasDecimaisQuantidadesEntrada { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO_ENTRADA")]
        public Int32 NumeroCasasDecimaisValorUnitarioEntrada { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_FORMA_FATURAMENTO_ORCAMENTO")]
        public Int32 NumeroFormaFaturamentoOrcamento { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_VALIDAR_LICENCA_POLICIA_FEDERAL_ENTIDADE")]
        public bool BoolValidarLicencaPoliciaFederalEntidade { get; set; }

        /// <summary>
        /// The multa group repeats the Rec/Pag layout: two historico codes, two account codes, then
        /// four descriptions in the same order.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_MULTA_REC")]
        public Int32? CodigoHistoricoMultaRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_HISTORICO_MULTA_PAG")]
        public Int32? CodigoHistoricoMultaPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_MULTA_REC")]
        public Int32? CodigoContaCtbMultaRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CTB_MULTA_PAG")]
        public Int32? CodigoContaCtbMultaPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_MULTA_REC")]
        public string DescricaoHistoricoMultaRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_HISTORICO_MULTA_PAG")]
        public string DescricaoHistoricoMultaPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_MULTA_REC")]
        public string DescricaoContaCtbMultaRec { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CTB_MULTA_PAG")]
        public string DescricaoContaCtbMultaPag { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_HABILITAR_PERSONALIZACAO_MENU")]
        public bool BoolHabilitarPersonalizacaoMenu { get; set; }

        /// <summary>
        /// Nullable integer, so the EAN value is limited to the Int32 range. Null means no value is
        /// stored.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_EAN")]
        public Int32? NumeroEan { get; set; }

        /// <summary>
        /// The four deduction and addition account codes come as CR and CP pairs. The descriptions
        /// below list the CP pair in the order acrescimos then deducoes, the reverse of these
        /// codes.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CR")]
        public Int32? CodigoContaContabilOutrasDeducoesCr { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CR")]
        public Int32? CodigoContaContabilOutrosAcrescimosCr { get; set; }

        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CP")]
        public Int32? CodigoContaContabilOutrasDeducoesCp { get; set; }
        
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CP")]
        public Int32? CodigoContaContabilOutrosAcrescimosCp { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_OUTRAS_DEDUCOES_CR")]
        public string DescricaoContaContabilOutrasDeducoesCr { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CR")]
        public string DescricaoContaContabilOutrosAcrescimosCr { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CP")]
        public string DescricaoContaContabilOutrosAcrescimosCp { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_CONTABIL_OUTRAS_DEDUCOES_CP")]
        public string DescricaoContaContabilOutrasDeducoesCp { get; set; }

        /// <summary>
        /// The accountant's CPF/CNPJ and CRC are strings, kept apart from CodigoContador and
        /// DescricaoContador above.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_CPFCNPJ_CONTADOR")]
        public string NumeroCpfcnpjContador { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_CRC_CONTADOR")]
        public string NumeroCrcContador { get; set; }


        [LinqToDB.Mapping.Column(Name = "X_INTEGRA_Q_DRIVE")]
        public bool BoolIntegraQDrive { get; set; }

        /// <summary>
        /// Typed as the ETipoIntegracaoEdoc enum, so the column value is exchanged as a member of
        /// that enum. The property is non-nullable, so a new instance starts at default(enum), the
        /// value 0, whether or not a member has that value.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_TIPO_INTEGRA_EDOC")]
        public Mivorio.Empresarial.Utilitarios.Enums.GerenciadorEmrepsa.ETipoIntegracaoEdoc CodigoTipoIntegraEdoc { get; set; }

        /// <summary>
        /// Nullable account code with its description on the next property.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CONTA_ADIANTAMENTO")]
        public Int32? CodigoContaAdiantamento { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CONTA_ADIANTAMENTO")]
        public string DescricaoContaAdiantamento { get; set; }


        [LinqToDB.Mapping.Column(Name = "DS_USUARIO_CIDASC")]
        public string DescricaoUsuarioCidasc { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_SENHA_CIDASC")]
        public string DescricaoSenhaCidasc { get; set; }

        /// <summary>
        /// Nullable integer registration number. The bool after it is a separate flag column.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_REGISTRO_CIDASC")]
        public Int32? NumeroRegistroCidasc { get; set; }

        [LinqToDB.Mapping.Column(Name = "X_AMBIENTE_CIDASC")]
        public bool BoolAmbienteCidasc { get; set; }

        /// <summary>
        /// Nullable code, followed by a text key column for the same integration, and neither one
        /// depends on the other in this class.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_ESCRITORIO_CONTABIL")]
        public Int32? CodigoEscritorioContabil { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_CHAVE_INTEGRACAO_ESCRITORIO_CONTABIL")]
        public String DescricaoChaveIntegracaoEscritorioContabil { get; set; }

        [LinqToDB.Mapping.Column(Name = "NR_FABRICANTE_DFPC")]
        public string NumeroFabricanteDfpc { get; set; }

        // dados siga
        [LinqToDB.Mapping.Column(Name = "DS_USUARIO_SIGA")]
        public String DescricaoUsuarioSiga { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_SENHA_SIGA")]
        public String DescricaoSenhaSiga { get; set; }

        /// <summary>
        /// Typed as the EAmbiente enum from the Configuracoes entities and non-nullable, so an
        /// unfilled object holds the enum's 0 value.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_AMBIENTE_SIGA")]
        public Entities.Configuracoes.Enum.EAmbiente TipoAmbienteSiga { get; set; }

        [LinqToDB.Mapping.Column(Name = "DS_TOKEN_SIGA")]
        public String DescricaoTokenSiga { get; set; }

        /// <summary>
        /// Nullable DateTime, so null means no expiry is stored. A null here is not the same as an
        /// expiry already in the past, so check HasValue before comparing with the current time.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DT_EXPIRACAO_TOKEN_SIGA")]
        public DateTime? DataExpiracaoTokenSiga { get; set; }

        /// <summary>
        /// The initializer only sets the starting value of an object created in code. Whatever
        /// LinqToDB assigns when it fills the row replaces it, so the empty-string default is not
        /// guaranteed after a load.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_FILIAL")]
        public string DescricaoFilial { get; set; } = string.Empty;

        [LinqToDB.Mapping.Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;

        [LinqToDB.Mapping.Column(Name = "DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;

        /// <summary>
        /// Like the three properties above, this starts as string.Empty on a new object, while the
        /// earlier description strings start as null.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; } = string.Empty;

        /// <summary>
        /// Mapped as a string with an empty-string default, so the column's text is kept as it is
        /// and is not turned into true or false by this class.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_ATIVA_PESQUISA")]
        public string BoolAtivaPesquisa { get; set; } = string.Empty;
    }
}
