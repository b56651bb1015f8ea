/*
 * Maps TBL_NOTAS_FATURAMENTO_CONFIGURACOES to a LinqToDB entity, with one property per column.
 * Most columns are X_ flags mapped to bool with NotNull, so a new instance writes false for every
 * flag it is not given. References to other records, such as company, branch, series or currency
 * codes, are int? and stay null when unset. The few required ints, such as the screen number, day
 * count and search code, default to 0. The class holds no logic: what a flag or code means is
 * decided by the code that reads it.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Configuracoes
{
    /// <summary>
    /// Derives from TabelaBase like most entities here. Table is given with the Name = form, which
    /// has the same effect as the positional form used in the Cadastro entities.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO_CONFIGURACOES")]
    public class ConfiguracaoFaturamento : TabelaBase
    {
        #region Propriedades
        /// <summary>
        /// The caller sets this key. Without SkipOnInsert, CD_CONFIGURACAO is included in inserts,
        /// so an unset property inserts 0, and a second insert left at 0 collides with the first on
        /// the primary key.
        /// </summary>
        [PrimaryKey]
        [Column(Name = "CD_CONFIGURACAO"), NotNull]
        public int CodigoConfiguracao { get; set; }
        
        /// <summary>
        /// Free-text columns without NotNull, so null is accepted.
        /// </summary>
        [Column(Name = "DS_MARCA")]
        public string DescricaoMarca { get; set; }
        
        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }
        
        /// <summary>
        /// Company and branch codes are nullable, so a configuration row can exist without being
        /// tied to either, and code that filters by them has to allow for null.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }
        
        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }
        
        /// <summary>
        /// Each series, CME and document-type code here is int?, so null, not 0, marks an unset
        /// reference. A 0 is written and read back as an ordinary code.
        /// </summary>
        [Column(Name = "CD_SERIE_PADRAO_NF")]
        public int? CodigoSeriePadraoNf { get; set; }
        
        [Column(Name = "CD_SERIE_PADRAO_CONTRATO")]
        public int? CodigoSeriePadraoContrato { get; set; }
        
        [Column(Name = "CD_CME_PADRAO_CONTRATO")]
        public int? CodigoCmePadraoContrato { get; set; }
        
        [Column(Name = "CD_TIPO_DOCUMENTO_IMPORTAR_OUTRAS_NF")]
        public int? CodigoTipoDocumentoImportarOutrasNf { get; set; }
        
        /// <summary>
        /// ValidaEstoque (X_VALIDA_ESTOQUE) is a different column from ValidarEstoque
        /// (X_VALIDAR_ESTOQUE) further down, and setting one leaves the other unchanged.
        /// </summary>
        [Column(Name = "X_VALIDA_ESTOQUE"), NotNull]
        public bool ValidaEstoque { get; set; }
        
        [Column(Name = "X_SOLICITA_MENSAGEM_CANCELAMENTO_NF"), NotNull]
        public bool SolicitaMensagemCancelamentoNf { get; set; }
        
        [Column(Name = "X_CME_SERVICO_CONTRATO"), NotNull]
        public bool CmeServicoContrato { get; set; }
        
        [Column(Name = "X_AJUSTAR_DATA_HORA_SAIDA_AUTOMATICAMENTE"), NotNull]
        public bool AjustarDataHoraSaidaAutomaticamente { get; set; }
        
        [Column(Name = "X_INFORMAR_DATA_CONFERENCIA_ENTREGA"), NotNull]
        public bool InformarDataConferenciaEntrega { get; set; }
        
        [Column(Name = "X_EXPORTAR_OBS_CONTRATO"), NotNull]
        public bool ExportarObsContrato { get; set; }
        
        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO"), NotNull]
        public bool ValidarMelhorDiaFormaPagamento { get; set; }
        
        /// <summary>
        /// Not a flag but a NotNull int, so an unset value writes 0. The mapping does not limit
        /// which numbers are allowed.
        /// </summary>
        [Column(Name = "NR_TELA_NOTA_FISCAL_ABRIR"), NotNull]
        public int NumeroTelaNotaFiscalAbrir { get; set; }
        
        [Column(Name = "X_DEVOLUCAO_SERVICO"), NotNull]
        public bool DevolucaoServico { get; set; }
        
        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_VARIAVEL_CONTRATO"), NotNull]
        public bool FiltrarDataLoginValorVariavelContrato { get; set; }
        
        [Column(Name = "X_VALIDAR_DT_SERVIDOR_VALIDADE_CONTRATO"), NotNull]
        public bool ValidarDataServidorValidadeContrato { get; set; }
        
        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_FIXO_VARIAVEL_CONTRATO"), NotNull]
        public bool FiltrarDataLoginValorFixoVariavelContrato { get; set; }
        
        [Column(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE"), NotNull]
        public bool DetalharCustosAutomaticamente { get; set; }
        
        [Column(Name = "X_GERAR_MENSAGEM_SIMPLES_NACIONAL_AUTOMATICO"), NotNull]
        public bool GerarMensagemSimplesNacionalAutomatico { get; set; }
        
        [Column(Name = "X_GERAR_EQUIPAMENTOS_ORDEM_SERVICO_CONTRATO"), NotNull]
        public bool GerarEquipamentosOrdemServicoContrato { get; set; }
        
        [Column(Name = "X_EXIBIR_DADOS_ESTOQUE_ITEM_NF"), NotNull]
        public bool ExibirDadosEstoqueItemNf { get; set; }
        
        [Column(Name = "X_COPIAR_PARCELAS"), NotNull]
        public bool CopiarParcelas { get; set; }
        
        [Column(Name = "X_GERAR_CODIGO_NOME_CLIENTE_OBS_NF"), NotNull]
        public bool GerarCodigoNomeClienteObsNf { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_TRANSPORTADOR"), NotNull]
        public bool ObrigatorioTransportador { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_VEICULO"), NotNull]
        public bool ObrigatorioVeiculo { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_VEICULO_MONTAGEM_CARGA"), NotNull]
        public bool ObrigatorioVeiculoMontagemCarga { get; set; }
        
        [Column(Name = "X_OBSERVACAO_ITEM_CONTRATO_VINCULADO"), NotNull]
        public bool ObservacaoItemContratoVinculado { get; set; }
        
        [Column(Name = "X_REPROCESSAR_IRRF_NF"), NotNull]
        public bool ReprocessarIrrfNf { get; set; }
        
        [Column(Name = "X_VALIDAR_CREDITO_PEDIDO_IMPORTADO"), NotNull]
        public bool ValidarCreditoPedidoImportado { get; set; }
        
        [Column(Name = "X_ALERTAR_VOLUME_NOTA_ESTA_ZERADO"), NotNull]
        public bool AlertarVolumeNotaEstaZerado { get; set; }
        
        [Column(Name = "X_DEDUZIR_PR_DESCONTO_FINANCEIRO"), NotNull]
        public bool DeduzirPercentualDescontoFinanceiro { get; set; }
        
        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO_OUTRAS_NF"), NotNull]
        public bool ValidarMelhorDiaFormaPagamentoOutrasNf { get; set; }
        
        /// <summary>
        /// This column name lacks the X_ prefix that the other boolean flags carry, so a search or
        /// script matching on X_ will miss it.
        /// </summary>
        [Column(Name = "INFORMAR_DADOS_NF_PRODUTOR_RURAL_OBS_OUTRAS_NF"), NotNull]
        public bool InformarDadosNfProdutorRuralObsOutrasNf { get; set; }
        
        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_MONTAGEM_CARGA"), NotNull]
        public bool ValidarPendenciaFinanceiraMontagemCarga { get; set; }
        
        [Column(Name = "X_ALERTA_PRODUTO_INATIVO_OUTRAS_NOTAS"), NotNull]
        public bool AlertaProdutoInativoOutrasNotas { get; set; }
        
        [Column(Name = "X_IMPORTAR_IPI_XML_NFE_CADASTRO_PRODUTO"), NotNull]
        public bool ImportarIpiXmlNfeCadastroProduto { get; set; }
        
        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_PEDIDO_IMPORTADO"), NotNull]
        public bool ValidarPendenciaFinanceiraPedidoImportado { get; set; }
        
        /// <summary>
        /// A day count, not a flag. As a NotNull int it writes 0 unless assigned, and nothing here
        /// restricts it to positive values.
        /// </summary>
        [Column(Name = "NR_DIAS_AVISO_ULTIMA_VENDA"), NotNull]
        public int NumeroDiasAvisoUltimaVenda { get; set; }
        
        [Column(Name = "X_IMPORTAR_FRETE_NF_DEVOLUCAO"), NotNull]
        public bool ImportarFreteNfDevolucao { get; set; }
        
        [Column(Name = "X_GERAR_OBSERVACAO_REGRA_AUTOMATICO"), NotNull]
        public bool GerarObservacaoRegraAutomatico { get; set; }
        
        [Column(Name = "X_EXPORTAR_OBS_VALOR_FIXO_CONTRATO_NF"), NotNull]
        public bool ExportarObsValorFixoContratoNf { get; set; }
        
        [Column(Name = "X_EXPORTAR_OBS_VALOR_VARIAVEL_CONTRATO_NF"), NotNull]
        public bool ExportarObsValorVariavelContratoNf { get; set; }
        
        [Column(Name = "X_EXPORTAR_COMPLEMENTO_VALOR_FIXO_CONTRATO_NF"), NotNull]
        public bool ExportarComplementoValorFixoContratoNf { get; set; }
        
        [Column(Name = "X_EXPORTAR_COMPLEMENTO_VALOR_VARIAVEL_CONTRATO_NF"), NotNull]
        public bool ExportarComplementoValorVariavelContratoNf { get; set; }
        
        /// <summary>
        /// Three contract filters have near-identical names: X_FILTRAR_DT_LOGIN_VL_FIXO_CONTRATO,
        /// X_FILTRAR_DT_LOGIN_VL_FIXO_VARIAVEL_CONTRATO and X_FILTRAR_DT_LOGIN_VL_VARIAVEL_CONTRATO
        /// are distinct columns, each with its own property.
        /// </summary>
        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_FIXO_CONTRATO"), NotNull]
        public bool FiltrarDataLoginValorFixoContrato { get; set; }
        
        [Column(Name = "X_REVALIDAR_BLOQUEAR_VENDAS_PRAZO"), NotNull]
        public bool RevalidarBloquearVendasPrazo { get; set; }
        
        [Column(Name = "X_FILTRAR_DATA_INICIAL_CONTRATO"), NotNull]
        public bool FiltrarDataInicialContrato { get; set; }
        
        [Column(Name = "X_REVALIDAR_FRETE_OUTROS_ORIGEM"), NotNull]
        public bool RevalidarFreteOutrosOrigem { get; set; }
        
        [Column(Name = "X_GERA_PDF_DANFE_TABELA_AUXILIAR"), NotNull]
        public bool GeraPdfDanfeTabelaAuxiliar { get; set; }
        
        [Column(Name = "X_BUSCAR_NOTAS_QTD_VINCULADO_CONTRATO"), NotNull]
        public bool BuscarNotasQtdVinculadoContrato { get; set; }
        
        [Column(Name = "X_ATUALIZA_CONTRATO_DE_ACORDO_COM_INDICE"), NotNull]
        public bool AtualizaContratoDeAcordoComIndice { get; set; }
        
        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_ORCAMENTO_IMPORTADO"), NotNull]
        public bool ValidarPendenciaFinanceiraOrcamentoImportado { get; set; }
        
        [Column(Name = "X_VALIDAR_CREDITO_ORCAMENTO_IMPORTADO"), NotNull]
        public bool ValidarCreditoOrcamentoImportado { get; set; }
        
        /// <summary>
        /// The property name reorders the column's words (X_OBS_VENDEDOR_NF becomes
        /// VendedorObsNotaFiscal), so search by column name when tracing it.
        /// </summary>
        [Column(Name = "X_OBS_VENDEDOR_NF"), NotNull]
        public bool VendedorObsNotaFiscal { get; set; }
        
        /// <summary>
        /// A separate column from CD_SERIE_PADRAO_NF (CodigoSeriePadraoNf); the two names differ
        /// only by the trailing S.
        /// </summary>
        [Column(Name = "CD_SERIE_PADRAO_NFS")]
        public int? CodigoSeriePadraoNfs { get; set; }
        
        /// <summary>
        /// Although named as a code, this is a required int like NumeroTelaNotaFiscalAbrir, so it
        /// is always written and defaults to 0, never null.
        /// </summary>
        [Column(Name = "CD_PESQUISA_PRODUTO"), NotNull]
        public int CodigoPesquisaProduto { get; set; }
        
        [Column(Name = "X_PERMITIR_DESCONTO_TBL_PRECO"), NotNull]
        public bool PermitirDescontoTblPreco { get; set; }
        
        [Column(Name = "X_VALIDAR_ESTOQUE"), NotNull]
        public bool ValidarEstoque { get; set; }
        
        [Column(Name = "X_INCLUIR_ITENS_PESQUISA"), NotNull]
        public bool IncluirItensPesquisa { get; set; }
        
        [Column(Name = "X_INTEGRAR_IMAGEM"), NotNull]
        public bool IntegrarImagem { get; set; }
        
        /// <summary>
        /// Another required int. The class keeps no list of allowed values, so any int is accepted
        /// on write.
        /// </summary>
        [Column(Name = "NR_IND_PRES"), NotNull]
        public int NumeroIndPres { get; set; }
        
        [Column(Name = "X_VALIDAR_ESTOQUE_PRODUTO_SINCRONIZACAO"), NotNull]
        public bool ValidarEstoqueProdutoSincronizacao { get; set; }
        
        [Column(Name = "X_SINCRONIZAR_ESTOQUE_ZERADO"), NotNull]
        public bool SincronizarEstoqueZerado { get; set; }
        
        [Column(Name = "X_GERA_REGRA_OBS_EMISSAO_ENTRADA"), NotNull]
        public bool GeraRegraObsEmissaoEntrada { get; set; }
        
        [Column(Name = "X_PERMITIR_DESCONTO_CONDICAO_ESPECIAL_SUPERIOR_USUARIO"), NotNull]
        public bool PermitirDescontoCondicaoEspecialSuperiorUsuario { get; set; }
        
        [Column(Name = "X_UTILIZA_DESTINO_OPERACAO"), NotNull]
        public bool UtilizaDestinoOperacao { get; set; }
        
        [Column(Name = "X_UTILIZA_GERENCIAMENTO_LOTES"), NotNull]
        public bool UtilizaGerenciamentoLotes { get; set; }
        
        [Column(Name = "X_SERVICO_SEM_FATURAMENTO_MES"), NotNull]
        public bool ServicoSemFaturamentoMes { get; set; }
        
        [Column(Name = "X_VALIDAR_CREDITO_ORDEM_SERVICO_IMPORTADO"), NotNull]
        public bool ValidarCreditoOrdemServicoImportado { get; set; }
        
        [Column(Name = "X_INFORMAR_VALOR_UNITARIO_ST_MOBILE"), NotNull]
        public bool InformarValorUnitarioStMobile { get; set; }
        
        [Column(Name = "X_CALCULAR_QUANTIDADE_METRAGEM"), NotNull]
        public bool CalcularQuantidadeMetragem { get; set; }
        
        /// <summary>
        /// Plain nullable string columns: the mapping sets no length or format rule, and null is
        /// accepted.
        /// </summary>
        [Column(Name = "DS_CONSUMER_SECRET_LOJA_FRANCA")]
        public string DescricaoConsumerSecretLojaFranca { get; set; }
        
        [Column(Name = "DS_CONSUMER_KEY_LOJA_FRANCA")]
        public string DescricaoConsumerKeyLojaFranca { get; set; }
        
        [Column(Name = "X_AMBIENTE_LOJA_FRANCA"), NotNull]
        public bool AmbienteLojaFranca { get; set; }
        
        /// <summary>
        /// The only enum-typed column. LinqToDB converts TipoBuscaAutomaticaLote to and from the
        /// stored value, using the enum's underlying number unless the enum declares its own map
        /// values.
        /// </summary>
        [Column(Name = "NR_BUSCAR_LOTE_AUTOMATICAMENTE"), NotNull]
        public TipoBuscaAutomaticaLote NumeroBuscarLoteAutomaticamente { get; set; }
        
        /// <summary>
        /// The currency code is nullable, while AtualizarMoedaAutomaticamente below is a separate
        /// required flag, so the mapping allows the flag to be true with no currency set.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        
        [Column(Name = "X_ATUALIZAR_MOEDA_AUTOMATICAMENTE"), NotNull]
        public bool AtualizarMoedaAutomaticamente { get; set; }
        
        [Column(Name = "X_UTILIZAR_CARTEIRA_FORMA_PAGAMENTO_FATURAMENTO"), NotNull]
        public bool UtilizarCarteiraFormaPagamentoFaturamento { get; set; }
        
        [Column(Name = "X_SUGERIR_PAGAMENTO_CARTAO"), NotNull]
        public bool SugerirPagamentoCartao { get; set; }
        
        [Column(Name = "CD_FRETE")]
        public int? CodigoFrete { get; set; }
        
        [Column(Name = "X_EXPORTAR_PARCELAS_NOTA_FISCAL"), NotNull]
        public bool ExportarParcelasNotaFiscal { get; set; }
        
        /// <summary>
        /// National and foreign client classification codes are independent nullable columns, so
        /// either, both or neither may be set.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_CLIENTE_NACIONAL")]
        public int? CodigoClassificacaoClienteNacional { get; set; }
        
        [Column(Name = "CD_CLASSIFICACAO_CLIENTE_ESTRANGEIRO")]
        public int? CodigoClassificacaoClienteEstrangeiro { get; set; }
        
        [Column(Name = "X_FATURAR_CONTRATO_COTACAO_DESATUALIZADA"), NotNull]
        public bool FaturarContratoCotacaoDesatualizada { get; set; }
        
        /// <summary>
        /// The three DARF references (current account, accounting history and ledger account) are
        /// separate int? columns with no link between them in the mapping, so any subset can be
        /// null.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_DARF")]
        public int? CodigoContaCorrenteDarf { get; set; }
        
        [Column(Name = "CD_HISTORICO_CONTABIL_DARF")]
        public int? CodigoHistoricoContabilDarf { get; set; }
        
        [Column(Name = "CD_CONTA_CONTABIL_DARF")]
        public int? CodigoContaContabilDarf { get; set; }
        
        [Column(Name = "CD_FORMA_PAGAMENTO_LOJA_FRANCA")]
        public int? CodigoFormaPagamentoLojaFranca { get; set; }
        
        [Column(Name = "CD_CARTEIRA_LOJA_FRANCA")]
        public int? CodigoCarteiraLojaFranca { get; set; }
        
        [Column(Name = "X_AMBIENTE_SERPRO"), NotNull]
        public bool AmbienteSerpro { get; set; }
        
        /// <summary>
        /// These values are strings, not ints, even where the column has the CD_ prefix, so letters
        /// and leading zeros are kept as assigned.
        /// </summary>
        [Column(Name = "CD_STONE_CODE")]
        public string CodigoStoneCode { get; set; }
        
        [Column(Name = "CD_STONE_CHAVE")]
        public string CodigoStoneChave { get; set; }
        
        [Column(Name = "DS_STONE_URL_WEBHOOK")]
        public string DescricaoStoneUrlWebhook { get; set; }
        
        /// <summary>
        /// The only int? in this group of string settings; it stays null when unset.
        /// </summary>
        [Column(Name = "CD_STONE_TIPO_FLUXO")]
        public int? CodigoStoneTipoFluxo { get; set; }
        
        [Column(Name = "DS_STONE_CHAVE_ATIVACAO")]
        public string DescricaoStoneChaveAtivacao { get; set; }
        
        [Column(Name = "DS_STONE_AMK_ATIVACAO")]
        public string DescricaoStoneAmkAtivacao { get; set; }
        
        /// <summary>
        /// The required-field flags are spread through the class: ObrigatorioTransportador,
        /// ObrigatorioVeiculo and ObrigatorioVeiculoMontagemCarga appear earlier, separate from
        /// this group.
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_TIPO_ACESSO"), NotNull]
        public bool ObrigatorioTipoAcesso { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_FINALIDADE_SAIDA"), NotNull]
        public bool ObrigatorioFinalidadeSaida { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_TECNICO"), NotNull]
        public bool ObrigatorioTecnico { get; set; }
        
        [Column(Name = "X_OBRIGATORIO_PROTOCOLO_ISP"), NotNull]
        public bool ObrigatorioProtocoloIsp { get; set; }
        
        /// <summary>
        /// Nullable, like CodigoTipoDocumentoImportarOutrasNf, but a different column; null leaves
        /// the return document type unset.
        /// </summary>
        [Column(Name = "CD_TIPO_DOCUMENTO_DEVOLUCAO")]
        public int? CodigoTipoDocumentoDevolucao { get; set; }
        
        [Column(Name = "X_VALIDAR_ESTOQUE_ALMOXARIFADO_LOTES"), NotNull]
        public bool ValidarEstoqueAlmoxarifadoLotes { get; set; }
        
        /// <summary>
        /// Last mapped column. A column added to the table needs a matching property whose Column
        /// Name equals the database name exactly.
        /// </summary>
        [Column(Name = "X_CONTROLAR_LIBERACAO_DESCONTO_PEDIDO_ORCAMENTO"), NotNull]
        public bool ControlarLiberacaoDescontoPedidoOrcamento { get; set; }
        #endregion
    }
}
