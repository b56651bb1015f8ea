/*
 * Maps each row of SEL_EMPRESAS_FILIAIS, through LINQ to DB attributes, onto one flat object. The
 * object combines company and branch identifiers, address and document numbers, feature flags, and
 * many accounting and financial setting codes. The class holds no logic. When a query over this
 * type is materialized, LINQ to DB binds each property by the Name in its ColumnAttribute rather
 * than by the property name. Most settings come as a pair: a CD_ code column and a DS_ description
 * column, held side by side in the same row as independent properties.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    /// <summary>
    /// TableAttribute binds the class to SEL_EMPRESAS_FILIAIS, so queries built on this type read
    /// from that name. The order of the properties below does not affect the mapping, since each
    /// one is bound only by its column name.
    /// </summary>
    [TableAttribute(Name = "SEL_EMPRESAS_FILIAIS")]
    public class DadosConsultaEmpresaFilial : TabelaBase
    {
        /// <summary>
        /// Both ICMS rates are decimal?, so a rate such as 17.5 is kept exactly in base ten, which
        /// double would not guarantee. Null stands for a row with no value in the column, which is
        /// distinct from a rate of zero.
        /// </summary>
        [ColumnAttribute(Name = "AL_ICMS_DENTRO")]
        public decimal? AliquotaIcmsDentro { get; set; }

        [ColumnAttribute(Name = "AL_ICMS_FORA")]
        public decimal? AliquotaIcmsFora { get; set; }

        /// <summary>
        /// A nullable bool has three states: true, false, and null when the column is empty.
        /// Callers must test HasValue before reading Value. Most other X_ flags below are plain
        /// bool and can only be true or false.
        /// </summary>
        [ColumnAttribute(Name = "X_ALTEROU_DADO_BANCO")]
        public bool? BoolAlterouDadoBanco { get; set; }

        /// <summary>
        /// A non-nullable bool defaults to false, so an instance built in code without setting this
        /// flag reads as off.
        /// </summary>
        [ColumnAttribute(Name = "X_AMBIENTE_CIDASC")]
        public bool BoolAmbienteCidasc { get; set; }

        [ColumnAttribute(Name = "X_APURACAO_IPI")]
        public bool BoolApuracaoIpi { get; set; }

        [ColumnAttribute(Name = "X_ARMAZENA_XML")]
        public bool BoolArmazenaXml { get; set; }

        [ColumnAttribute(Name = "X_ATIVA")]
        public bool BoolAtiva { get; set; }

        /// <summary>
        /// Despite the Bool prefix, this column is a string, so any test against it must be a
        /// string comparison, not a boolean one. It starts as string.Empty, so a freshly
        /// constructed instance returns a non-null string.
        /// </summary>
        [ColumnAttribute(Name = "X_ATIVA_PESQUISA")]
        public string BoolAtivaPesquisa { get; set; } = string.Empty;

        [ColumnAttribute(Name = "X_ATUALIZA_FICHA_TECNICA_NFENTRADA")]
        public bool BoolAtualizaFichaTecnicaNfentrada { get; set; }

        [ColumnAttribute(Name = "X_DANFE_PAI_RET")]
        public bool BoolDanfePaiRet { get; set; }

        [ColumnAttribute(Name = "X_DATA_HORA_SAIDA_NF")]
        public bool BoolDataHoraSaidaNf { get; set; }

        [ColumnAttribute(Name = "X_HABILITAR_PERSONALIZACAO_MENU")]
        public bool BoolHabilitarPersonalizacaoMenu { get; set; }

        [ColumnAttribute(Name = "X_INTEGRACAO_WEBSERVICE")]
        public bool BoolIntegracaoWebservice { get; set; }

        [ColumnAttribute(Name = "X_INTEGRA_Q_DRIVE")]
        public bool BoolIntegraQDrive { get; set; }

        [ColumnAttribute(Name = "X_NOME_VENDA_MATERIAIS")]
        public bool BoolNomeVendaMateriais { get; set; }

        /// <summary>
        /// Typed int? although named like a flag, so it can hold any integer or null. Treating it
        /// as a boolean needs an explicit comparison chosen by the caller.
        /// </summary>
        [ColumnAttribute(Name = "X_PAF_ECF")]
        public int? BoolPafEcf { get; set; }

        [ColumnAttribute(Name = "X_PLANO_PADRAO_INTEGRACAO_CONTABIL")]
        public bool BoolPlanoPadraoIntegracaoContabil { get; set; }

        [ColumnAttribute(Name = "X_USA_CONTROLE_ENTREGA")]
        public bool BoolUsaControleEntrega { get; set; }

        [ColumnAttribute(Name = "X_USA_METODO_INTEGRACAO_WEB")]
        public bool BoolUsaMetodoIntegracaoWeb { get; set; }

        [ColumnAttribute(Name = "X_USA_NFE")]
        public bool BoolUsaNfe { get; set; }

        [ColumnAttribute(Name = "X_VALIDAR_LICENCA_POLICIA_FEDERAL_ENTIDADE")]
        public bool BoolValidarLicencaPoliciaFederalEntidade { get; set; }

        /// <summary>
        /// CD_ code columns like this one are mostly nullable ints, so null means no code is set on
        /// the row. The matching DS_ property further down carries the description for the same
        /// setting. The two are independent, so assigning one leaves the other untouched.
        /// </summary>
        [ColumnAttribute(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? CodigoAlmoxarifadoPadrao { get; set; }

        [ColumnAttribute(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }

        [ColumnAttribute(Name = "CD_CENTRO_CUSTO_CMV")]
        public int? CodigoCentroCustoCmv { get; set; }

        [ColumnAttribute(Name = "CD_CIDADE")]
        public int? CodigoCidade { get; set; }

        [ColumnAttribute(Name = "CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }

        [ColumnAttribute(Name = "CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }

        [ColumnAttribute(Name = "CD_CME_PADRAO_IMP_ORDEM_COMPRA")]
        public int? CodigoCmePadraoImpOrdemCompra { get; set; }

        /// <summary>
        /// The CD_CONTA_ codes from here on come in pairs split by suffix, such as CP and CR or PAG
        /// and REC. Each side is its own nullable column, so one side can hold a code while the
        /// other is null.
        /// </summary>
        [ColumnAttribute(Name = "CD_CONTA_ADIANTAMENTO")]
        public int? CodigoContaAdiantamento { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CP")]
        public int? CodigoContaContabilOutrasDeducoesCp { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_OUTRAS_DEDUCOES_CR")]
        public int? CodigoContaContabilOutrasDeducoesCr { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CP")]
        public int? CodigoContaContabilOutrosAcrescimosCp { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CR")]
        public int? CodigoContaContabilOutrosAcrescimosCr { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_PDV")]
        public int? CodigoContaContabilPdv { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_SANGRIA_PDV")]
        public int? CodigoContaContabilSangriaPdv { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_SUPRIMENTO_PDV")]
        public int? CodigoContaContabilSuprimentoPdv { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CORRENTE_CAIXA")]
        public int? CodigoContaCorrenteCaixa { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CORRENTE_DEVOLUCAO")]
        public int? CodigoContaCorrenteDevolucao { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CORRENTE_PDV")]
        public int? CodigoContaCorrentePdv { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CORRENTE_SANGRIA_PDV")]
        public int? CodigoContaCorrenteSangriaPdv { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_DESCONTO_PAG")]
        public int? CodigoContaCtbDescontoPag { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_DESCONTO_REC")]
        public int? CodigoContaCtbDescontoRec { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_JURO_PAG")]
        public int? CodigoContaCtbJuroPag { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_JURO_REC")]
        public int? CodigoContaCtbJuroRec { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_MULTA_PAG")]
        public int? CodigoContaCtbMultaPag { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_MULTA_REC")]
        public int? CodigoContaCtbMultaRec { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_PAGAMENTO_AVISTA")]
        public int? CodigoContaCtbPagamentoAvista { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_RECEITA_AVISTA")]
        public int? CodigoContaCtbReceitaAvista { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public int? CodigoContaCtbReceitaServicosAvista { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_VARIACAO_PAG")]
        public int? CodigoContaCtbVariacaoPag { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CTB_VARIACAO_REC")]
        public int? CodigoContaCtbVariacaoRec { get; set; }

        [ColumnAttribute(Name = "CD_CONTADOR")]
        public int? CodigoContador { get; set; }

        /// <summary>
        /// CodigoEmpresa, CodigoEntidade and CodigoFilial are non-nullable ints, unlike most codes
        /// here. The object therefore always holds a number for all three, and a new instance
        /// starts at 0 for each.
        /// </summary>
        [ColumnAttribute(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// A separate nullable company code beside CodigoEmpresa. The two are distinct columns, and
        /// neither value is derived from the other in this class.
        /// </summary>
        [ColumnAttribute(Name = "CD_EMPRESA_MIVORIO")]
        public int? CodigoEmpresaMivorio { get; set; }

        [ColumnAttribute(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [ColumnAttribute(Name = "CD_ESCRITORIO_CONTABIL")]
        public int? CodigoEscritorioContabil { get; set; }

        [ColumnAttribute(Name = "CD_ESTADO")]
        public int? CodigoEstado { get; set; }

        [ColumnAttribute(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Like CodigoEmpresaMivorio, this is a nullable code kept apart from the non-nullable
        /// CodigoFilial, so a row can have a branch code here or null.
        /// </summary>
        [ColumnAttribute(Name = "CD_FILIAL_MIVORIO")]
        public int? CodigoFilialMivorio { get; set; }

        /// <summary>
        /// The CD_HISTORICO_ codes parallel several CD_CONTA_CTB_ codes above, such as juro, multa,
        /// descontos and variacao. Each is still its own nullable column, so setting an account
        /// code does not fill the matching history code.
        /// </summary>
        [ColumnAttribute(Name = "CD_HISTORICO_ADIANTAMENTO_CLIENTE")]
        public int? CodigoHistoricoAdiantamentoCliente { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_ADIANTAMENTO_FORNECEDOR")]
        public int? CodigoHistoricoAdiantamentoFornecedor { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_DESCONTOS_PAGO")]
        public int? CodigoHistoricoDescontosPago { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_DESCONTOS_REC")]
        public int? CodigoHistoricoDescontosRec { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_DESPESAS")]
        public int? CodigoHistoricoDespesas { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_DEVOLUCAO")]
        public int? CodigoHistoricoDevolucao { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_JURO_PAGO")]
        public int? CodigoHistoricoJuroPago { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_JURO_REC")]
        public int? CodigoHistoricoJuroRec { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_MULTA_PAG")]
        public int? CodigoHistoricoMultaPag { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_MULTA_REC")]
        public int? CodigoHistoricoMultaRec { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_PDV")]
        public int? CodigoHistoricoPdv { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_RECEITAS")]
        public int? CodigoHistoricoReceitas { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_SANGRIA_PDV")]
        public int? CodigoHistoricoSangriaPdv { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_VARIACAO_ATIVA")]
        public int? CodigoHistoricoVariacaoAtiva { get; set; }

        [ColumnAttribute(Name = "CD_HISTORICO_VARIACAO_PASSIVA")]
        public int? CodigoHistoricoVariacaoPassiva { get; set; }

        [ColumnAttribute(Name = "CD_RAIS_FILIAL")]
        public int? CodigoRaisFilial { get; set; }

        [ColumnAttribute(Name = "CD_RESPTECNICO")]
        public int? CodigoResptecnico { get; set; }

        [ColumnAttribute(Name = "CD_TABELA_PRECO")]
        public int? CodigoTabelaPreco { get; set; }

        /// <summary>
        /// Non-nullable, so this code always reads as an int, starting at 0 on an instance not
        /// loaded from a query.
        /// </summary>
        [ColumnAttribute(Name = "CD_TIPO_INTEGRA_EDOC")]
        public int CodigoTipoIntegraEdoc { get; set; }

        /// <summary>
        /// Non-nullable code paired by name with DescricaoLoginat below. Both sit in the same row
        /// as separate properties with no link kept between them.
        /// </summary>
        [ColumnAttribute(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// DS_ description strings without an initializer, like this one, start as null on a new
        /// instance, so readers must allow for null. Only DescricaoEmpresa, DescricaoFilial,
        /// DescricaoLogin and DescricaoLoginat among the DS_ strings start as string.Empty.
        /// </summary>
        [ColumnAttribute(Name = "DS_ALMOXARIFADO_PADRAO")]
        public string DescricaoAlmoxarifadoPadrao { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO")]
        public string DescricaoBairro { get; set; }

        [ColumnAttribute(Name = "DS_CENTRO_CUSTO")]
        public string DescricaoCentroCusto { get; set; }

        [ColumnAttribute(Name = "DS_CENTRO_CUSTO_CMV")]
        public string DescricaoCentroCustoCmv { get; set; }

        [ColumnAttribute(Name = "DS_CHAVE_INTEGRACAO_ESCRITORIO_CONTABIL")]
        public string DescricaoChaveIntegracaoEscritorioContabil { get; set; }

        [ColumnAttribute(Name = "DS_CIDADE")]
        public string DescricaoCidade { get; set; }

        [ColumnAttribute(Name = "DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }

        [ColumnAttribute(Name = "DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }

        [ColumnAttribute(Name = "DS_CME_PADRAO_IMP_ORDEM_COMPRA")]
        public string DescricaoCmePadraoImpOrdemCompra { get; set; }

        /// <summary>
        /// Although named as a code, DS_CODIGO_NFSE is a string column, so its value keeps any
        /// leading zeros or letters exactly as stored.
        /// </summary>
        [ColumnAttribute(Name = "DS_CODIGO_NFSE")]
        public string DescricaoCodigoNfse { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO")]
        public string DescricaoComplemento { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_ADIANTAMENTO")]
        public string DescricaoContaAdiantamento { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_OUTRAS_DEDUCOES_CP")]
        public string DescricaoContaContabilOutrasDeducoesCp { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_OUTRAS_DEDUCOES_CR")]
        public string DescricaoContaContabilOutrasDeducoesCr { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CP")]
        public string DescricaoContaContabilOutrosAcrescimosCp { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_OUTROS_ACRESCIMOS_CR")]
        public string DescricaoContaContabilOutrosAcrescimosCr { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_PDV")]
        public string DescricaoContaContabilPdv { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_SANGRIA_PDV")]
        public string DescricaoContaContabilSangriaPdv { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CONTABIL_SUPRIMENTO_PDV")]
        public string DescricaoContaContabilSuprimentoPdv { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CORRENTE_CAIXA")]
        public string DescricaoContaCorrenteCaixa { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CORRENTE_DEVOLUCAO")]
        public string DescricaoContaCorrenteDevolucao { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CORRENTE_PDV")]
        public string DescricaoContaCorrentePdv { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CORRENTE_SANGRIA_PDV")]
        public string DescricaoContaCorrenteSangriaPdv { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_DESCONTO_PAG")]
        public string DescricaoContaCtbDescontoPag { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_DESCONTO_REC")]
        public string DescricaoContaCtbDescontoRec { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_JURO_PAG")]
        public string DescricaoContaCtbJuroPag { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_JURO_REC")]
        public string DescricaoContaCtbJuroRec { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_MULTA_PAG")]
        public string DescricaoContaCtbMultaPag { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_MULTA_REC")]
        public string DescricaoContaCtbMultaRec { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_PAGAMENTO_AVISTA")]
        public string DescricaoContaCtbPagamentoAvista { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_RECEITA_AVISTA")]
        public string DescricaoContaCtbReceitaAvista { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_RECEITA_SERVICOS_AVISTA")]
        public string DescricaoContaCtbReceitaServicosAvista { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_VARIACAO_PAG")]
        public string DescricaoContaCtbVariacaoPag { get; set; }

        [ColumnAttribute(Name = "DS_CONTA_CTB_VARIACAO_REC")]
        public string DescricaoContaCtbVariacaoRec { get; set; }

        [ColumnAttribute(Name = "DS_CONTADOR")]
        public string DescricaoContador { get; set; }

        /// <summary>
        /// One of the four DS_ strings given string.Empty, so string methods called on a new
        /// instance do not meet null here.
        /// </summary>
        [ColumnAttribute(Name = "DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; } = string.Empty;

        [ColumnAttribute(Name = "DS_ENDERECO")]
        public string DescricaoEndereco { get; set; }

        [ColumnAttribute(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }

        [ColumnAttribute(Name = "DS_ESTADO")]
        public string DescricaoEstado { get; set; }

        [ColumnAttribute(Name = "DS_FILIAL")]
        public string DescricaoFilial { get; set; } = string.Empty;

        [ColumnAttribute(Name = "DS_HISTORICO_ADIANTAMENTO_CLIENTE")]
        public string DescricaoHistoricoAdiantamentoCliente { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_ADIANTAMENTO_FORNECEDOR")]
        public string DescricaoHistoricoAdiantamentoFornecedor { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_DESCONTOS_PAGO")]
        public string DescricaoHistoricoDescontosPago { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_DESCONTOS_REC")]
        public string DescricaoHistoricoDescontosRec { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_DESPESAS")]
        public string DescricaoHistoricoDespesas { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_DEVOLUCAO")]
        public string DescricaoHistoricoDevolucao { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_JURO_PAGO")]
        public string DescricaoHistoricoJuroPago { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_JURO_REC")]
        public string DescricaoHistoricoJuroRec { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_MULTA_PAG")]
        public string DescricaoHistoricoMultaPag { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_MULTA_REC")]
        public string DescricaoHistoricoMultaRec { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_PDV")]
        public string DescricaoHistoricoPdv { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_RECEITAS")]
        public string DescricaoHistoricoReceitas { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_SANGRIA_PDV")]
        public string DescricaoHistoricoSangriaPdv { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_VARIACAO_ATIVA")]
        public string DescricaoHistoricoVariacaoAtiva { get; set; }

        [ColumnAttribute(Name = "DS_HISTORICO_VARIACAO_PASSIVA")]
        public string DescricaoHistoricoVariacaoPassiva { get; set; }

        [ColumnAttribute(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;

        [ColumnAttribute(Name = "DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;

        /// <summary>
        /// A binary column mapped to byte[]. The property holds an array reference, so changing
        /// elements of the returned array changes the data held by this instance. It is null on a
        /// new instance.
        /// </summary>
        [ColumnAttribute(Name = "DS_LOGOMARCA")]
        public byte[] DescricaoLogomarca { get; set; }

        /// <summary>
        /// A second binary column, kept separately from DescricaoLogomarca. The two arrays are not
        /// linked, so each must be read or set on its own.
        /// </summary>
        [ColumnAttribute(Name = "DS_LOGOMARCA_EMPRESA")]
        public byte[] DescricaoLogomarcaEmpresa { get; set; }

        [ColumnAttribute(Name = "DS_NOME_NOTA")]
        public string DescricaoNomeNota { get; set; }

        [ColumnAttribute(Name = "DS_NOME_NOTA_OUTRAS")]
        public string DescricaoNomeNotaOutras { get; set; }

        [ColumnAttribute(Name = "DS_NOME_NOTA_VENDAS")]
        public string DescricaoNomeNotaVendas { get; set; }

        [ColumnAttribute(Name = "DS_RESPTECNICO")]
        public string DescricaoResptecnico { get; set; }

        /// <summary>
        /// Like DescricaoSenhaSiga and DescricaoTokenSiga, this is a plain string property with no
        /// transformation in this class. The property returns whatever text the column holds.
        /// </summary>
        [ColumnAttribute(Name = "DS_SENHA_CIDASC")]
        public string DescricaoSenhaCidasc { get; set; }

        [ColumnAttribute(Name = "DS_SOFTWARE_NFSE")]
        public string DescricaoSoftwareNfse { get; set; }

        [ColumnAttribute(Name = "DS_TABELA_PRECO")]
        public string DescricaoTabelaPreco { get; set; }

        [ColumnAttribute(Name = "DS_TEXTO_PROMOCIONAL_PDV")]
        public string DescricaoTextoPromocionalPdv { get; set; }

        /// <summary>
        /// DescricaoUf is its own column beside CodigoEstado and DescricaoEstado, and nothing in
        /// this class keeps the three consistent.
        /// </summary>
        [ColumnAttribute(Name = "DS_UF")]
        public string DescricaoUf { get; set; }

        /// <summary>
        /// The URL columns here and in the next two properties are plain strings with no format
        /// check, so a malformed or relative value passes through as stored.
        /// </summary>
        [ColumnAttribute(Name = "DS_URL_ARMAZENAMENTO_XML")]
        public string DescricaoUrlArmazenamentoXml { get; set; }

        [ColumnAttribute(Name = "DS_URL_INTEGRACAO_ZEN")]
        public string DescricaoUrlIntegracaoZen { get; set; }

        [ColumnAttribute(Name = "DS_URL_WEBSERVICE")]
        public string DescricaoUrlWebservice { get; set; }

        [ColumnAttribute(Name = "DS_USUARIO_CIDASC")]
        public string DescricaoUsuarioCidasc { get; set; }

        /// <summary>
        /// The four NR_CASAS_DECIMAIS_ counts are non-nullable ints with no range check in this
        /// class, so a negative or very large number passes through unchanged. Quantities and unit
        /// values each have separate entrada variants.
        /// </summary>
        [ColumnAttribute(Name = "NR_CASAS_DECIMAIS_QUANTIDADES")]
        public int NumeroCasasDecimaisQuantidades { get; set; }

        [ColumnAttribute(Name = "NR_CASAS_DECIMAIS_QUANTIDADES_ENTRADA")]
        public int NumeroCasasDecimaisQuantidadesEntrada { get; set; }

        [ColumnAttribute(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO")]
        public int NumeroCasasDecimaisValorUnitario { get; set; }

        [ColumnAttribute(Name = "NR_CASAS_DECIMAIS_VALOR_UNITARIO_ENTRADA")]
        public int NumeroCasasDecimaisValorUnitarioEntrada { get; set; }

        /// <summary>
        /// NumeroCep, NumeroCpfcnpj and similar NR_ document columns are strings, which keeps
        /// leading zeros and any punctuation as stored. For example, "01310100" stays eight
        /// characters, whereas parsing it to int would give 1310100.
        /// </summary>
        [ColumnAttribute(Name = "NR_CEP")]
        public string NumeroCep { get; set; }

        [ColumnAttribute(Name = "NR_CPFCNPJ")]
        public string NumeroCpfcnpj { get; set; }

        [ColumnAttribute(Name = "NR_CPFCNPJ_CONTADOR")]
        public string NumeroCpfcnpjContador { get; set; }

        [ColumnAttribute(Name = "NR_CPFCNPJ_RESPTECNICO")]
        public string NumeroCpfcnpjResptecnico { get; set; }

        [ColumnAttribute(Name = "NR_CRC_CONTADOR")]
        public string NumeroCrcContador { get; set; }

        [ColumnAttribute(Name = "NR_DDD")]
        public string NumeroDdd { get; set; }

        /// <summary>
        /// NR_EAN is mapped to int? while most NR_ identifier columns are strings, so it holds only
        /// whole numbers within the int range, without leading zeros.
        /// </summary>
        [ColumnAttribute(Name = "NR_EAN")]
        public int? NumeroEan { get; set; }

        [ColumnAttribute(Name = "NR_FABRICANTE_DFPC")]
        public string NumeroFabricanteDfpc { get; set; }

        [ColumnAttribute(Name = "NR_FAX")]
        public string NumeroFax { get; set; }

        /// <summary>
        /// Both NR_FORMA_FATURAMENTO_ columns are raw ints rather than enums, so this class accepts
        /// any integer, and the meaning of each value is decided by the code that reads it.
        /// </summary>
        [ColumnAttribute(Name = "NR_FORMA_FATURAMENTO_ORCAMENTO")]
        public int NumeroFormaFaturamentoOrcamento { get; set; }

        [ColumnAttribute(Name = "NR_FORMA_FATURAMENTO_ORDEM_SERVICO")]
        public int NumeroFormaFaturamentoOrdemServico { get; set; }

        [ColumnAttribute(Name = "NR_IE")]
        public string NumeroIe { get; set; }

        [ColumnAttribute(Name = "NR_INSCMUNICIPAL")]
        public string NumeroInscmunicipal { get; set; }

        /// <summary>
        /// Both ST method columns are raw non-nullable ints. The _BASE variant is a separate
        /// column, so the two can hold different values on the same row.
        /// </summary>
        [ColumnAttribute(Name = "NR_METODO_CALCULO_ST")]
        public int NumeroMetodoCalculoSt { get; set; }

        [ColumnAttribute(Name = "NR_METODO_CALCULO_ST_BASE")]
        public int NumeroMetodoCalculoStBase { get; set; }

        /// <summary>
        /// Nullable, so an absent value is null rather than 0, and only whole numbers fit.
        /// </summary>
        [ColumnAttribute(Name = "NR_NUMERO")]
        public int? NumeroNumero { get; set; }

        [ColumnAttribute(Name = "NR_REGIME_APURACAO_CUSTOS")]
        public int NumeroRegimeApuracaoCustos { get; set; }

        /// <summary>
        /// NumeroRegistroCidasc is int?, while the other CIDASC columns are strings or a bool, so
        /// this one keeps the value as a number or null.
        /// </summary>
        [ColumnAttribute(Name = "NR_REGISTRO_CIDASC")]
        public int? NumeroRegistroCidasc { get; set; }

        [ColumnAttribute(Name = "NR_RENASEM")]
        public string NumeroRenasem { get; set; }

        [ColumnAttribute(Name = "NR_SEAPA")]
        public string NumeroSeapa { get; set; }

        [ColumnAttribute(Name = "NR_TELEFONE")]
        public string NumeroTelefone { get; set; }

        /// <summary>
        /// Non-nullable, so it reads 0 on a new instance. This class neither increments it nor
        /// checks it against other rows.
        /// </summary>
        [ColumnAttribute(Name = "NR_ULTIMA_NF_EMITIDA")]
        public int NumeroUltimaNfEmitida { get; set; }

        /// <summary>
        /// A bool despite the Numero prefix, bound to X_SEG_NR_FORM. The property name and column
        /// name order their words differently, so searches by column name must use the attribute
        /// value.
        /// </summary>
        [ColumnAttribute(Name = "X_SEG_NR_FORM")]
        public bool NumeroXSegForm { get; set; }

        [ColumnAttribute(Name = "DS_USUARIO_SIGA")]
        public string DescricaoUsuarioSiga { get; set; }

        [ColumnAttribute(Name = "DS_SENHA_SIGA")]
        public string DescricaoSenhaSiga { get; set; }

        /// <summary>
        /// An enum-typed column: LINQ to DB converts the stored value to EAmbiente on read, so the
        /// enum's definition decides which stored values make sense. A new instance starts at the
        /// enum's zero value.
        /// </summary>
        [ColumnAttribute(Name = "NR_AMBIENTE_SIGA")]
        public EAmbiente TipoAmbienteSiga { get; set; }

        /// <summary>
        /// The token and its expiry are separate columns. DataExpiracaoTokenSiga is DateTime?, so
        /// null means no expiry is stored, and this class neither compares the two nor clears the
        /// token when the date passes.
        /// </summary>
        [ColumnAttribute(Name = "DS_TOKEN_SIGA")]
        public string DescricaoTokenSiga { get; set; }

        [ColumnAttribute(Name = "DT_EXPIRACAO_TOKEN_SIGA")]
        public DateTime? DataExpiracaoTokenSiga { get; set; }
    }
}
