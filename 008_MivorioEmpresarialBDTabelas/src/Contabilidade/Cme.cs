/*
 * Maps one row of the TBL_CME table to an object through LinqToDB attributes, so queries against
 * this type read those columns into the properties and inserts or updates write them back. The
 * class holds data only: no property has logic, validation or defaults beyond the two empty-string
 * initializers at the end. Each property is bound to its column by the explicit Name in its Column
 * attribute, so renaming a property leaves the mapping intact but breaks code that uses the old
 * name. Column prefixes follow a steady pattern: CD_ to codes, X_ to boolean flags, DS_ to text,
 * NR_ to numbers, AL_ to rates and VL_ to values.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    /// <summary>
    /// No schema or database is given in the Table attribute, so LinqToDB resolves TBL_CME against
    /// the default of whatever connection runs the query. Members inherited from TabelaBase are not
    /// declared here.
    /// </summary>
    [Table(Name = "TBL_CME")]
    public class Cme : TabelaBase
    {
        #region Propriedades
        /// <summary>
        /// CD_CME is the only column marked IsPrimaryKey, so LinqToDB updates and deletes of a
        /// whole object match rows by this value alone. It is not marked as an identity, so an
        /// insert sends whatever the property holds, including 0 if it was never set.
        /// </summary>
        [Column(Name = "CD_CME", IsPrimaryKey = true)]
        public int CodigoCme { get; set; }

        /// <summary>
        /// Non-nullable int, so the object cannot represent a missing transaction code; an unset
        /// property is 0.
        /// </summary>
        [Column(Name = "CD_TRANSACAO")]
        public int CodigoTransacao { get; set; }
        
        /// <summary>
        /// The contributor and non-contributor CFOP codes are plain ints and always carry a value,
        /// while the service and ECF CFOP codes below are int? and can stay null.
        /// </summary>
        [Column(Name = "CD_CFOP_CONTRIBUINTE")]
        public int CodigoCfopContribuinte { get; set; }

        [Column(Name = "CD_CFOP_NAO_CONTRIBUINTE")]
        public int CodigoCfopNaoContribuinte { get; set; }

        [Column(Name = "CD_CFOP_SERVICO")]
        public int? CodigoCfopServico { get; set; }

        [Column(Name = "CD_CFOP_ECF")]
        public int? CodigoCfopEcf { get; set; }

        /// <summary>
        /// Nullable, unlike the transaction code; the matching on-credit table code at
        /// CD_TABELA_CONTABIL_APRAZO is also int?, so either can be absent independently.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        /// <summary>
        /// Plain string with no initializer, so it is null on a new instance until assigned; the
        /// cash-sale variant DS_EXTENSAO_CONTABIL_AVISTA behaves the same way.
        /// </summary>
        [Column(Name = "DS_EXTENSAO_CONTABIL")]
        public string DescricaoExtensaoContabil { get; set; }

        /// <summary>
        /// From here the X_ columns map to non-nullable bool, so each flag is either true or false
        /// in the object and defaults to false when a new instance is created.
        /// </summary>
        [Column(Name = "X_ESTOQUE")]
        public bool BoolEstoque { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool BoolAtivo { get; set; }

        [Column(Name = "X_IPI")]
        public bool BoolIpi { get; set; }

        [Column(Name = "X_ICMS_CONTRIBUINTE")]
        public bool BoolIcmsContribuinte { get; set; }

        [Column(Name = "X_ICMS_NAO_CONTRIBUINTE")]
        public bool BoolIcmsNaoContribuinte { get; set; }

        [Column(Name = "X_ICMS_RECUPERAR")]
        public bool BoolIcmsRecuperar { get; set; }

        [Column(Name = "X_SITTRIBUTARIA")]
        public bool BoolSittributaria { get; set; }

        [Column(Name = "X_FATURAMENTO")]
        public bool BoolFaturamento { get; set; }

        [Column(Name = "X_REDICMS")]
        public bool BoolRedicms { get; set; }

        [Column(Name = "X_DIFALIQUOTA")]
        public bool BoolDifaliquota { get; set; }

        [Column(Name = "X_COFINS")]
        public bool BoolCofins { get; set; }

        [Column(Name = "X_PIS")]
        public bool BoolPis { get; set; }

        [Column(Name = "X_CUSTO_MEDIO")]
        public bool BoolCustoMedio { get; set; }

        [Column(Name = "X_ZONA_FRANCA")]
        public bool BoolZonaFranca { get; set; }

        [Column(Name = "X_IPI_BICMS")]
        public bool BoolIpiBicms { get; set; }

        [Column(Name = "X_FUNRURAL")]
        public bool BoolFunrural { get; set; }

        [Column(Name = "X_IRRF")]
        public bool BoolIrrf { get; set; }

        /// <summary>
        /// The NR_MOD_ columns are ints, not enums, so any integer can be stored and nothing in
        /// this class restricts the range.
        /// </summary>
        [Column(Name = "NR_MOD_BC")]
        public int NumeroModBc { get; set; }

        [Column(Name = "NR_MOD_BCST")]
        public int NumeroModBcst { get; set; }

        [Column(Name = "X_CONTABILIDADE")]
        public bool BoolContabilidade { get; set; }

        /// <summary>
        /// The IPI and PIS/COFINS tax situation codes are int?, so null is distinct from 0 and
        /// callers must handle both.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_IPI_ENTRADA")]
        public int? CodigoSittributariaIpiEntrada { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_IPI_SAIDA")]
        public int? CodigoSittributariaIpiSaida { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
        public int? CodigoSittributariaPisCofinsEntrada { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
        public int? CodigoSittributariaPisCofinsSaida { get; set; }

        [Column(Name = "X_INFORMAR_CONTA_CTB_ENTRADAS")]
        public bool BoolInformarContaCtbEntradas { get; set; }

        [Column(Name = "X_II")]
        public bool BoolIi { get; set; }

        /// <summary>
        /// The CD_INTF_ columns are non-nullable ints, unlike most other CD_ codes in this class,
        /// so they default to 0.
        /// </summary>
        [Column(Name = "CD_INTF_BASE_ICMS")]
        public int CodigoIntfBaseIcms { get; set; }

        [Column(Name = "CD_INTF_DIF_BICMS_VLCONTABIL")]
        public int CodigoIntfDifBicmsVlcontabil { get; set; }

        [Column(Name = "X_PRE_EMPREGO")]
        public bool BoolPreEmprego { get; set; }

        [Column(Name = "X_CALC_PRECO_VENDA_MARKUP")]
        public bool BoolCalcPrecoVendaMarkup { get; set; }

        [Column(Name = "X_ROYALTIE")]
        public bool BoolRoyaltie { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL_AVISTA")]
        public string DescricaoExtensaoContabilAvista { get; set; }

        [Column(Name = "X_REGRA_VENDA_SUBGRUPO")]
        public bool BoolRegraVendaSubgrupo { get; set; }

        [Column(Name = "X_CSLL")]
        public bool BoolCsll { get; set; }

        [Column(Name = "X_INSS")]
        public bool BoolInss { get; set; }

        /// <summary>
        /// Non-nullable int code that sits next to the X_INSS flag; the two are separate columns
        /// and this class does not tie one to the other.
        /// </summary>
        [Column(Name = "CD_TIPO_BASE_INSS")]
        public int CodigoTipoBaseInss { get; set; }

        [Column(Name = "X_EXIBIR_REL_FISCAL")]
        public bool BoolExibirRelFiscal { get; set; }

        [Column(Name = "X_VENDA_ORDEM")]
        public bool BoolVendaOrdem { get; set; }

        /// <summary>
        /// Nullable code beside the X_VENDA_ORDEM flag; setting the flag does not fill this value,
        /// and clearing it does not reset the code.
        /// </summary>
        [Column(Name = "CD_TIPO_DOCUMENTO_VENDA_ORDEM")]
        public int? CodigoTipoDocumentoVendaOrdem { get; set; }

        [Column(Name = "X_SCANC")]
        public bool BoolScanc { get; set; }

        [Column(Name = "X_ISIMP")]
        public bool BoolIsimp { get; set; }

        /// <summary>
        /// Although prefixed Numero, both ANP operation columns are strings, so values are stored
        /// as text and are not converted to numbers by the mapping.
        /// </summary>
        [Column(Name = "NR_OPERACAO_ANP")]
        public string NumeroOperacaoAnp { get; set; }

        [Column(Name = "NR_OPERACAO_ANP_NAO_REGULADO")]
        public string NumeroOperacaoAnpNaoRegulado { get; set; }

        [Column(Name = "X_MOSTRAR_LMP")]
        public bool BoolMostrarLmp { get; set; }

        [Column(Name = "NR_BASE_ICMSST_SCANC")]
        public int NumeroBaseIcmsstScanc { get; set; }

        [Column(Name = "X_VENDA_FORA")]
        public bool BoolVendaFora { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL_APRAZO")]
        public int? CodigoTabelaContabilAprazo { get; set; }

        [Column(Name = "X_MOVIMENTA_LIMITE_CREDITO")]
        public bool BoolMovimentaLimiteCredito { get; set; }

        [Column(Name = "X_DIFERIMENTO_PARCIAL_ICMS")]
        public bool BoolDiferimentoParcialIcms { get; set; }

        /// <summary>
        /// Decimal with no precision or scale declared on the attribute, so rounding follows the
        /// column type and the provider, not this class.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL_DIFERIDO")]
        public decimal NumeroPercentualDiferido { get; set; }

        [Column(Name = "X_ZERA_BASE_VALOR_ICMS")]
        public bool BoolZeraBaseValorIcms { get; set; }

        [Column(Name = "X_EXPORTACAO")]
        public bool BoolExportacao { get; set; }

        [Column(Name = "X_CREDITA_IPI")]
        public bool BoolCreditaIpi { get; set; }

        [Column(Name = "X_DESABILITA_CALCULO_IMPOSTOS")]
        public bool BoolDesabilitaCalculoImpostos { get; set; }

        [Column(Name = "X_TOTAL_PRODUTO_NFE")]
        public bool BoolTotalProdutoNfe { get; set; }

        /// <summary>
        /// Nullable company code; a null here is read and written as a database NULL rather than 0.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }

        /// <summary>
        /// Like the return and transfer codes further down, this int? holds a CD_CME value but
        /// declares no LinqToDB Association, so linked rows are never loaded automatically and any
        /// join must be written in the query.
        /// </summary>
        [Column(Name = "CD_CME_DUPLICADA")]
        public int? CodigoCmeDuplicada { get; set; }

        /// <summary>
        /// Named Codigo but typed string, as are the matching SPED debit column and
        /// CD_ENQUADRAMENTO, so comparisons on them are text comparisons.
        /// </summary>
        [Column(Name = "CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
        public string CodigoTabelaSpedTipoCreditoPisCofins { get; set; }

        [Column(Name = "CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
        public string CodigoTabelaSpedTipoDebitoPisCofins { get; set; }

        [Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
        public bool BoolExibirRelFaturamento { get; set; }

        [Column(Name = "X_IPI_BICMSST")]
        public bool BoolIpiBicmsst { get; set; }

        /// <summary>
        /// The DS_REGRA_ columns from here on are opaque strings to this class: nothing here
        /// parses, checks or evaluates them, and they stay null until set.
        /// </summary>
        [Column(Name = "DS_REGRA_CUSTO_FINAL")]
        public string DescricaoRegraCustoFinal { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_NORMAL_ZERA_BASE_VALOR_ICMS")]
        public bool BoolDeduzirIcmsNormalZeraBaseValorIcms { get; set; }

        [Column(Name = "X_ATUALIZA_VALOR_REPOSICAO")]
        public bool BoolAtualizaValorReposicao { get; set; }

        [Column(Name = "X_FRETE_BICMS")]
        public bool BoolFreteBicms { get; set; }

        /// <summary>
        /// Non-nullable int for the ISSQN taxation number, defaulting to 0 on a new instance.
        /// </summary>
        [Column(Name = "NR_TRIBUTACAO_ISSQN")]
        public int NumeroTributacaoIssqn { get; set; }

        [Column(Name = "X_OUTROS_VALORES_BICMS")]
        public bool BoolOutrosValoresBicms { get; set; }

        [Column(Name = "DS_REGRA_OBS_NF")]
        public string DescricaoRegraObsNf { get; set; }

        [Column(Name = "DS_REGRA_BASE_ICMS")]
        public string DescricaoRegraBaseIcms { get; set; }

        [Column(Name = "X_PAUTA_SOMENTE_BICMSST")]
        public bool BoolPautaSomenteBicmsst { get; set; }

        [Column(Name = "X_FRETE_BIPI")]
        public bool BoolFreteBipi { get; set; }

        [Column(Name = "X_ICMS_TOTAL_NF")]
        public bool BoolIcmsTotalNf { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_NORMAL_VALOR_ICMS_ST")]
        public bool BoolDeduzirIcmsNormalValorIcmsSt { get; set; }

        [Column(Name = "DS_REGRA_OBS_ITEM")]
        public string DescricaoRegraObsItem { get; set; }

        [Column(Name = "DS_REGRA_BASE_ICMSST")]
        public string DescricaoRegraBaseIcmsst { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS")]
        public string DescricaoRegraValorIcms { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMSST")]
        public string DescricaoRegraValorIcmsst { get; set; }

        [Column(Name = "DS_REGRA_BASE_IPI")]
        public string DescricaoRegraBaseIpi { get; set; }

        [Column(Name = "DS_REGRA_VALOR_IPI")]
        public string DescricaoRegraValorIpi { get; set; }

        [Column(Name = "X_REDICMSST")]
        public bool BoolRedicmsst { get; set; }

        [Column(Name = "X_II_TOTAL_NF")]
        public bool BoolIiTotalNf { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_ISS")]
        public int? CodigoSittributariaIss { get; set; }

        /// <summary>
        /// Nullable self-reference by code; see the CD_CME_DUPLICADA note, as the same lack of an
        /// association applies here and to CD_CME_TRANSFERENCIA.
        /// </summary>
        [Column(Name = "CD_CME_DEVOLUCAO")]
        public int? CodigoCmeDevolucao { get; set; }

        [Column(Name = "X_ISS")]
        public bool BoolIss { get; set; }

        [Column(Name = "CD_CME_TRANSFERENCIA")]
        public int? CodigoCmeTransferencia { get; set; }

        [Column(Name = "X_PIS_COFINS_POR_QUANTIDADE")]
        public bool BoolPisCofinsPorQuantidade { get; set; }

        [Column(Name = "X_DEDUZIR_DESCONTO_RATEADO_IMPOSTOS_SERVICOS")]
        public bool BoolDeduzirDescontoRateadoImpostosServicos { get; set; }

        [Column(Name = "DS_REGRA_BASE_COFINS")]
        public string DescricaoRegraBaseCofins { get; set; }

        [Column(Name = "DS_REGRA_BASE_PIS")]
        public string DescricaoRegraBasePis { get; set; }

        [Column(Name = "DS_REGRA_VALOR_COFINS")]
        public string DescricaoRegraValorCofins { get; set; }

        [Column(Name = "DS_REGRA_VALOR_PIS")]
        public string DescricaoRegraValorPis { get; set; }

        [Column(Name = "X_CREDITA_ICMS_ST")]
        public bool BoolCreditaIcmsSt { get; set; }

        [Column(Name = "X_FRETE_BASE_PIS")]
        public bool BoolFreteBasePis { get; set; }

        [Column(Name = "X_FRETE_BASE_COFINS")]
        public bool BoolFreteBaseCofins { get; set; }

        [Column(Name = "X_IPI_BASE_PIS")]
        public bool BoolIpiBasePis { get; set; }

        [Column(Name = "X_IPI_BASE_COFINS")]
        public bool BoolIpiBaseCofins { get; set; }

        [Column(Name = "X_CREDITA_ICMS")]
        public bool BoolCreditaIcms { get; set; }

        /// <summary>
        /// Nullable, while the benefit variant CD_OPERACAO_FISCAL_BENEFICIO further down is a
        /// separate int? column; setting one does not set the other.
        /// </summary>
        [Column(Name = "CD_OPERACAO_FISCAL")]
        public int? CodigoOperacaoFiscal { get; set; }

        /// <summary>
        /// Non-nullable, unlike the neighbouring CD_OPERACAO_FISCAL, so an absent value can only be
        /// represented as 0.
        /// </summary>
        [Column(Name = "CD_ANTECIPACAO")]
        public int CodigoAntecipacao { get; set; }

        [Column(Name = "DS_REGRA_RECEITA_PIS_COFINS")]
        public string DescricaoRegraReceitaPisCofins { get; set; }

        [Column(Name = "X_CFOP_PADRAO_ST_PDV")]
        public bool BoolCfopPadraoStPdv { get; set; }

        [Column(Name = "X_OPERACAO_COMBUSTIVEL")]
        public bool BoolOperacaoCombustivel { get; set; }

        [Column(Name = "X_SOMAR_PIS_TOTAL_NF")]
        public bool BoolSomarPisTotalNf { get; set; }

        [Column(Name = "X_SOMAR_COFINS_TOTAL_NF")]
        public bool BoolSomarCofinsTotalNf { get; set; }

        /// <summary>
        /// Plain int for the integration tax type; no mapping to named values is declared here.
        /// </summary>
        [Column(Name = "NR_TIPO_IMPOSTO_INTEGRACAO")]
        public int NumeroTipoImpostoIntegracao { get; set; }

        /// <summary>
        /// Two separate decimal rates are kept for domestic and import invoices; nothing in this
        /// class derives one from the other.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public decimal NumeroAliquotaTributosNf { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTACAO")]
        public decimal NumeroAliquotaTributosNfImportacao { get; set; }

        [Column(Name = "DS_REGRA_VALOR_COFINS_RETIDO")]
        public string DescricaoRegraValorCofinsRetido { get; set; }

        [Column(Name = "DS_REGRA_VALOR_PIS_RETIDO")]
        public string DescricaoRegraValorPisRetido { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ISS_RETIDO")]
        public string DescricaoRegraValorIssRetido { get; set; }

        [Column(Name = "X_VEICULOS_NOVOS_NFE")]
        public bool BoolVeiculosNovosNfe { get; set; }

        [Column(Name = "X_GERAR_IMPOSTOS_RETIDOS")]
        public bool BoolGerarImpostosRetidos { get; set; }

        /// <summary>
        /// The AL_ retained-tax rates are non-nullable decimals, so a rate that was never set reads
        /// as 0 rather than null.
        /// </summary>
        [Column(Name = "AL_INSS_RETIDO")]
        public decimal AliquotaInssRetido { get; set; }

        [Column(Name = "AL_ISS_RETIDO")]
        public decimal AliquotaIssRetido { get; set; }

        [Column(Name = "AL_IRRF_RETIDO")]
        public decimal AliquotaIrrfRetido { get; set; }

        [Column(Name = "AL_PIS_RETIDO")]
        public decimal AliquotaPisRetido { get; set; }

        [Column(Name = "AL_COFINS_RETIDO")]
        public decimal AliquotaCofinsRetido { get; set; }

        [Column(Name = "AL_CSLL_RETIDO")]
        public decimal AliquotaCsllRetido { get; set; }

        [Column(Name = "X_VALIDAR_PAUTA_ACIMA_VALOR")]
        public bool BoolValidarPautaAcimaValor { get; set; }

        [Column(Name = "X_IMPORTAR_IMPOSTOS_XML_NFE")]
        public bool BoolImportarImpostosXmlNfe { get; set; }

        /// <summary>
        /// Although named like an action, this is an int column, so it holds a number rather than a
        /// true/false flag.
        /// </summary>
        [Column(Name = "NR_GERAR_PRODUTOS_FICHA_TECNICA")]
        public int NumeroGerarProdutosFichaTecnica { get; set; }

        [Column(Name = "X_GERA_BLOCO_ICMS_OUTRAS_UF_CTE")]
        public bool BoolGeraBlocoIcmsOutrasUfCte { get; set; }

        [Column(Name = "X_GERAR_OBS_PRODUTO_PRINCIPAL_FICHA_TECNICA")]
        public bool BoolGerarObsProdutoPrincipalFichaTecnica { get; set; }

        [Column(Name = "DS_REGRA_VALOR_INSS_RETIDO")]
        public string DescricaoRegraValorInssRetido { get; set; }

        [Column(Name = "DS_REGRA_VALOR_IRRF_RETIDO")]
        public string DescricaoRegraValorIrrfRetido { get; set; }

        [Column(Name = "X_IPI_POR_QUANTIDADE")]
        public bool BoolIpiPorQuantidade { get; set; }

        [Column(Name = "X_CREDITA_PIS")]
        public bool BoolCreditaPis { get; set; }

        [Column(Name = "X_CREDITA_COFINS")]
        public bool BoolCreditaCofins { get; set; }

        /// <summary>
        /// Int selector with no declared range, stored as-is alongside the ICMS ST credit rule
        /// strings that follow.
        /// </summary>
        [Column(Name = "NR_TIPO_MENSAGEM_CREDITO_ICMSST")]
        public int NumeroTipoMensagemCreditoIcmsst { get; set; }

        [Column(Name = "DS_REGRA_VALOR_CREDITO_ICMS_ST")]
        public string DescricaoRegraValorCreditoIcmsSt { get; set; }

        [Column(Name = "DS_REGRA_BASE_CREDITO_ICMS_ST")]
        public string DescricaoRegraBaseCreditoIcmsSt { get; set; }

        [Column(Name = "X_INTEGRAR_PEDIDO_WEB")]
        public bool BoolIntegrarPedidoWeb { get; set; }

        [Column(Name = "X_SOMAR_ICMS_ST_TOTAL_NF")]
        public bool BoolSomarIcmsStTotalNf { get; set; }

        [Column(Name = "DS_REGRA_CUSTO_OPERACAO")]
        public string DescricaoRegraCustoOperacao { get; set; }

        [Column(Name = "X_GERA_C197_AUTOMATICO")]
        public bool BoolGeraC197Automatico { get; set; }

        [Column(Name = "X_EXIBIR_HISTORICO_MATERIAL")]
        public bool BoolExibirHistoricoMaterial { get; set; }

        [Column(Name = "X_CONSIDERAR_VALOR_IPI_PDV")]
        public bool BoolConsiderarValorIpiPdv { get; set; }

        [Column(Name = "X_IMPORTAR_IMPOSTOS_IPI_XML_NFE")]
        public bool BoolImportarImpostosIpiXmlNfe { get; set; }

        /// <summary>
        /// Int reason number; the later X_ICMS_DESONERADO and X_DEDUZIR_ICMS_DESONERADO columns are
        /// separate flags and are not linked to this value by the mapping.
        /// </summary>
        [Column(Name = "NR_MOTIVO_ICMS_DESONERADO")]
        public int NumeroMotivoIcmsDesonerado { get; set; }

        [Column(Name = "NR_EXIBILIDADE_ISS_NFE")]
        public int NumeroExibilidadeIssNfe { get; set; }

        [Column(Name = "X_INDICADOR_INCENTIVO_ISS")]
        public bool BoolIndicadorIncentivoIss { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS_DESONERADO")]
        public string DescricaoRegraValorIcmsDesonerado { get; set; }

        [Column(Name = "DS_REGRA_BASE_ICMS_ST_GNRE")]
        public string DescricaoRegraBaseIcmsStGnre { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS_GNRE")]
        public string DescricaoRegraValorIcmsGnre { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS_ST_GNRE")]
        public string DescricaoRegraValorIcmsStGnre { get; set; }

        [Column(Name = "CD_ENQUADRAMENTO")]
        public string CodigoEnquadramento { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_ICMS_UF_DESTINO")]
        public string DescricaoRegraBaseCalculoIcmsUfDestino { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS_UF_DESTINO")]
        public string DescricaoRegraValorIcmsUfDestino { get; set; }

        [Column(Name = "DS_REGRA_VALOR_ICMS_UF_REMETENTE")]
        public string DescricaoRegraValorIcmsUfRemetente { get; set; }

        [Column(Name = "X_EXIGIBILIDADE_SUSPENSA")]
        public bool BoolExigibilidadeSuspensa { get; set; }

        /// <summary>
        /// Despite the Data prefix, this property is a bool mapped to an X_ flag column, like the
        /// other flags in this class.
        /// </summary>
        [Column(Name = "X_ATUALIZA_DT_ULTIMA_COMPRA")]
        public bool DataXAtualizaUltimaCompra { get; set; }

        [Column(Name = "X_SIMPLES_FATURAMENTO_ENTREGA_FUTURA")]
        public bool BoolSimplesFaturamentoEntregaFutura { get; set; }

        /// <summary>
        /// Non-nullable int, so 0 is what a new instance carries until assigned.
        /// </summary>
        [Column(Name = "NR_FINALIDADE_RETENCAO")]
        public int NumeroFinalidadeRetencao { get; set; }

        // Foi necessário alterar o nome, para evitar erro... Senão ele vai procurar pelo nome da Propriedade.
        [Column(Name = "ID_CME_ANEXO")]
        public int? _DefinirNomeManualmente_ { get; set; }

        /// <summary>
        /// Mapping resumes in the usual pattern after the ID_CME_ANEXO property above, which
        /// reaches its column only through the explicit Column Name.
        /// </summary>
        [Column(Name = "X_GERAR_ICMS_ST_RETIDO_ANTERIORMENTE")]
        public bool BoolGerarIcmsStRetidoAnteriormente { get; set; }

        [Column(Name = "DS_REGRA_RESSARCIMENTO_ICMS_ST")]
        public string DescricaoRegraRessarcimentoIcmsSt { get; set; }

        [Column(Name = "X_IMPORTAR_PIS_COFINS_XML_NFE")]
        public bool BoolImportarPisCofinsXmlNfe { get; set; }

        [Column(Name = "X_GERA_LOCAL_PRESTACAO_NFSE_INFORMADO")]
        public bool BoolGeraLocalPrestacaoNfseInformado { get; set; }

        /// <summary>
        /// This flag and X_GERA_GRUPO_REPASSE_ICMS_ST are bool?, so unlike the other X_ flags they
        /// can hold null as a third state, and consumers must choose how to treat it.
        /// </summary>
        [Column(Name = "X_CREDITA_PIS_COFINS_CTE")]
        public bool? BoolCreditaPisCofinsCte { get; set; }

        [Column(Name = "X_GERA_GRUPO_REPASSE_ICMS_ST")]
        public bool? BoolGeraGrupoRepasseIcmsSt { get; set; }

        [Column(Name = "CD_OPERACAO_FISCAL_BENEFICIO")]
        public int? CodigoOperacaoFiscalBeneficio { get; set; }

        /// <summary>
        /// These separate COFINS and PIS entry and exit codes are mapped independently of the
        /// combined CD_SITTRIBUTARIA_PIS_COFINS_ columns; this class does not keep the two sets in
        /// step.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_COFINS_ENTRADA")]
        public int? CodigoSittributariaCofinsEntrada { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_COFINS_SAIDA")]
        public int? CodigoSittributariaCofinsSaida { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS_ENTRADA")]
        public int? CodigoSittributariaPisEntrada { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS_SAIDA")]
        public int? CodigoSittributariaPisSaida { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_DESONERADO")]
        public bool BoolDeduzirIcmsDesonerado { get; set; }

        [Column(Name = "X_SENAR")]
        public bool BoolSenar { get; set; }

        /// <summary>
        /// The retained-tax columns come in pairs of a nullable code and a non-nullable decimal
        /// variation (IRRF, PIS, COFINS, CSLL); a null code can sit beside a variation of 0.
        /// </summary>
        [Column(Name = "CD_IMPOSTO_RETIDO_IRRF")]
        public int? CodigoImpostoRetidoIrrf { get; set; }

        [Column(Name = "VL_VARIACAO_IRRF")]
        public decimal ValorVariacaoIrrf { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_PIS")]
        public int? CodigoImpostoRetidoPis { get; set; }

        [Column(Name = "VL_VARIACAO_PIS")]
        public decimal ValorVariacaoPis { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_COFINS")]
        public int? CodigoImpostoRetidoCofins { get; set; }

        [Column(Name = "VL_VARIACAO_COFINS")]
        public decimal ValorVariacaoCofins { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_CSLL")]
        public int? CodigoImpostoRetidoCsll { get; set; }

        [Column(Name = "VL_VARIACAO_CSLL")]
        public decimal ValorVariacaoCsll { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_BASE_PIS_COFINS_CUPONS")]
        public bool BoolDeduzirIcmsBasePisCofinsCupons { get; set; }

        [Column(Name = "X_ENVIAR_CALCULO_ISS_TRANSMISSAO_NFSE")]
        public bool BoolEnviarCalculoIssTransmissaoNfse { get; set; }

        /// <summary>
        /// Plain int reason number for ICMS ST, kept apart from NR_MOTIVO_ICMS_DESONERADO.
        /// </summary>
        [Column(Name = "NR_MOTIVO_DESONERACAO_ICMS_ST")]
        public int NumeroMotivoDesoneracaoIcmsSt { get; set; }

        /// <summary>
        /// Non-nullable int, so a movement number of 0 cannot be told apart from an unset one.
        /// </summary>
        [Column(Name = "NR_MOVIMENTACAO")]
        public int NumeroMovimentacao { get; set; }

        [Column(Name = "CD_TIPO_ANEXO")]
        public int? CodigoTipoAnexo { get; set; }

        /// <summary>
        /// Nullable classification code; null and 0 are distinct values here.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public int? CodigoClassificacaoTributariaIbsCbs { get; set; }

        /// <summary>
        /// From here some flag properties drop the Bool prefix, but they are still non-nullable
        /// bool columns mapped the same way.
        /// </summary>
        [Column(Name = "X_CALCULAR_IBS_UF")]
        public bool CalcularIbsUf { get; set; }

        [Column(Name = "X_CALCULAR_IBS_MUNICIPAL")]
        public bool CalcularIbsMunicipal { get; set; }

        [Column(Name = "X_CALCULAR_CBS")]
        public bool CalcularCbs { get; set; }

        [Column(Name = "X_CALCULAR_IMPOSTO_SELETIVO")]
        public bool CalcularImpostoSeletivo { get; set; }

        /// <summary>
        /// Like the other DS_REGRA_ columns, the IBS/CBS and selective tax base rules are stored as
        /// text and are not interpreted by this class.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_IBS_CBS")]
        public string DescricaoRegraBaseIbsCbs { get; set; }
    
        [Column(Name = "DS_REGRA_BASE_IMPOSTO_SELETIVO")]
        public string DescricaoRegraBaseImpostoSeletivo { get; set; }
        
        /// <summary>
        /// Nullable indicator code; null is written as a database NULL.
        /// </summary>
        [Column(Name = "CD_INDICADOR_OPERACAO")]
        public int? CodigoIndicadorOperacao { get; set; }

        [Column(Name = "X_ICMS_DESONERADO")]
        public bool IcmsDesonerado { get; set; }

        /// <summary>
        /// The property name does not mirror the column name; only the Name in the attribute
        /// decides which column is read and written.
        /// </summary>
        [Column(Name = "CD_CTB_DEBITADA_CREDITADA_EDF")]
        public int CodigoContaEDF { get; set; }

        //Propriedades adicionais
        [Column(Name = "DS_SITTRIBUTARIA")]
        public string DescricaoSittributaria { get; set; } = string.Empty;

        /// <summary>
        /// Both of these have the string.Empty initializer, so a freshly built object never holds
        /// null in them until something assigns null, unlike every other string property in this
        /// class; they are still mapped columns, read and written like the rest.
        /// </summary>
        [Column(Name = "DS_CME")]
        public string DescricaoCme { get; set; } = string.Empty;

        #endregion
    }
}
