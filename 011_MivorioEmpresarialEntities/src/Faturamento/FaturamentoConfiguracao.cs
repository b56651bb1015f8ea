/*
 * Maps one row of the billing configuration table to an object through LINQ to SQL attributes, so
 * a DataContext can read and write it. The class holds no logic: every member is an auto-property
 * tagged with Column. The Column name, not the property name, decides which database column each
 * property is bound to, and the two differ in places. Value-type members (int, bool, DateTime)
 * cannot take a database NULL, while string and Nullable<int> members can. Any change to a Column
 * name or to a property's type has to match the table, or loading fails at run time.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Binds the class to this table, so each instance stands for one row. The class also
    /// implements IConfiguracaoFaturamento, so code may reach these values through that interface
    /// rather than through this type.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO_CONFIGURACOES")]
    public class FaturamentoConfiguracao : IConfiguracaoFaturamento
    {
        /// <summary>
        /// Only primary key of the row: LINQ to SQL uses it to find the row for updates and deletes
        /// and to track the loaded instance, so it has to be unique in the table.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Plain int foreign-key-style codes like this one default to 0 on a new instance; a NULL
        /// in the column cannot be loaded into a non-nullable int.
        /// </summary>
        [Column(Name = "CD_CME_PADRAO_CONTRATO")]
        public int CodigoCmePadraoContrato { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int CodigoMoeda { get; set; }

        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        [Column(Name = "CD_PESQUISA_PRODUTO")]
        public int CodigoPesquisaProduto { get; set; }

        [Column(Name = "CD_SERIE_PADRAO_CONTRATO")]
        public int CodigoSeriePadraoContrato { get; set; }

        [Column(Name = "CD_SERIE_PADRAO_NF")]
        public int CodigoSeriePadraoNf { get; set; }

        [Column(Name = "CD_SERIE_PADRAO_NFS")]
        public int CodigoSeriePadraoNfs { get; set; }

        [Column(Name = "CD_TIPO_DOCUMENTO_IMPORTAR_OUTRAS_NF")]
        public int CodigoTipoDocumentoImportarUutrasNf { get; set; }

        /// <summary>
        /// Boolean switches from here on are non-nullable bool, so a NULL in any of these X_
        /// columns makes materializing the row fail rather than yielding false.
        /// </summary>
        [Column(Name = "X_UTILIZAR_CARTEIRA_FORMA_PAGAMENTO_FATURAMENTO")]
        public bool UtilizarCarteiraFormaPagamento { get; set; }

        [Column(Name = "X_FATURAR_CONTRATO_COTACAO_DESATUALIZADA")]
        public bool FaturarContratoCotacaoDesatualizada { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// String columns are reference types and load as null when the column is NULL, so readers
        /// must allow for null as well as empty text.
        /// </summary>
        [Column(Name = "DS_CONSUMER_KEY_LOJA_FRANCA")]
        public string ConsumerKeyLojaFranca { get; set; }

        [Column(Name = "DS_CONSUMER_SECRET_LOJA_FRANCA")]
        public string ConsumerSecretLojaFranca { get; set; }

        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }

        [Column(Name = "DS_MARCA")]
        public string DescricaoMarca { get; set; }

        [Column(Name = "CD_STONE_CHAVE")]
        public string CodigoChaveStone { get; set; }

        [Column(Name = "CD_STONE_CODE")]
        public string CodigoStone { get; set; }

        /// <summary>
        /// DateTime is non-nullable here: a new instance holds DateTime.MinValue until it is set,
        /// and a NULL in the column cannot be loaded.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "INFORMAR_DADOS_NF_PRODUTOR_RURAL_OBS_OUTRAS_NF")]
        public bool InformarDadosNfProdutorRuralObservacaoOutrasNf { get; set; }

        /// <summary>
        /// Held as int rather than bool even though the column carries the X_ prefix used by the
        /// boolean flags, so it can store more than two values and comparisons must use numbers,
        /// not true/false.
        /// </summary>
        [Column(Name = "X_IMPRIMIR_NFCE")]
        public int ImprimirNfce { get; set; }

        /// <summary>
        /// NR_ columns are integers; this one and the next few take any int, and the class itself
        /// enforces no range.
        /// </summary>
        [Column(Name = "NR_BUSCAR_LOTE_AUTOMATICAMENTE")]
        public int BuscarLoteAutomaticamente { get; set; }

        [Column(Name = "NR_DIAS_AVISO_ULTIMA_VENDA")]
        public int DiasAvisoUltimaVenda { get; set; }

        [Column(Name = "NR_IND_PRES")]
        public int IndicePres { get; set; }

        [Column(Name = "NR_TELA_NOTA_FISCAL_ABRIR")]
        public int TelaNotaFiscalAbrir { get; set; }

        [Column(Name = "X_AJUSTAR_DATA_HORA_SAIDA_AUTOMATICAMENTE")]
        public bool AjustarDataHoraSaidaAutomaticamente { get; set; }

        [Column(Name = "X_ALERTA_PRODUTO_INATIVO_OUTRAS_NOTAS")]
        public bool AlertaProdutoInativoOutrasNotas { get; set; }

        [Column(Name = "X_ALERTAR_VOLUME_NOTA_ESTA_ZERADO")]
        public bool AlertarVolumeNotaEstaZerado { get; set; }

        [Column(Name = "X_AMBIENTE_LOJA_FRANCA")]
        public bool AmbienteLojaFranca { get; set; }

        [Column(Name = "X_ATUALIZA_CONTRATO_DE_ACORDO_COM_INDICE")]
        public bool AtualizaContratoDeAcordoComIndice { get; set; }

        [Column(Name = "X_ATUALIZAR_MOEDA_AUTOMATICAMENTE")]
        public bool AtualizarMoedaAutomaticamente { get; set; }

        [Column(Name = "X_BUSCAR_NOTAS_QTD_VINCULADO_CONTRATO")]
        public bool BuscarNotasQuantidadeVinculadoContrato { get; set; }

        [Column(Name = "X_CALCULAR_QUANTIDADE_METRAGEM")]
        public bool CalcularQuantidadeMetragem { get; set; }

        [Column(Name = "X_CME_SERVICO_CONTRATO")]
        public bool CmeServicoContrato { get; set; }

        [Column(Name = "X_COPIAR_PARCELAS")]
        public bool CopiarParcelas { get; set; }

        [Column(Name = "X_DEDUZIR_PR_DESCONTO_FINANCEIRO")]
        public bool DeduzirPercentualDescontoFinanceiro { get; set; }

        [Column(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE")]
        public bool DetalharCustosAutomaticamente { get; set; }

        [Column(Name = "X_DEVOLUCAO_SERVICO")]
        public bool DevolucaoServico { get; set; }

        [Column(Name = "X_EXIBIR_DADOS_ESTOQUE_ITEM_NF")]
        public bool ExibirDadosEstoqueItemNf { get; set; }

        [Column(Name = "X_EXPORTAR_COMPLEMENTO_VALOR_FIXO_CONTRATO_NF")]
        public bool ExportarComplementoValorFixoContratoNf { get; set; }

        [Column(Name = "X_EXPORTAR_COMPLEMENTO_VALOR_VARIAVEL_CONTRATO_NF")]
        public bool ExportarComplementoValorVariavelContratoNf { get; set; }

        [Column(Name = "X_EXPORTAR_OBS_CONTRATO")]
        public bool ExportarObservacaoContrato { get; set; }

        [Column(Name = "X_EXPORTAR_OBS_VALOR_FIXO_CONTRATO_NF")]
        public bool ExportarObservacaoValorFixoContratoNf { get; set; }

        [Column(Name = "X_EXPORTAR_OBS_VALOR_VARIAVEL_CONTRATO_NF")]
        public bool ExportarObservacaoValorVariavelContratoNf { get; set; }

        [Column(Name = "X_FILTRAR_DATA_INICIAL_CONTRATO")]
        public bool FiltrarDataInicialContrato { get; set; }

        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_FIXO_CONTRATO")]
        public bool FiltrarDataLoginValorFixoContrato { get; set; }
        
        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_FIXO_VARIAVEL_CONTRATO")]
        public bool FiltrarDataLoginValorFixoVariavelContrato { get; set; }

        [Column(Name = "X_FILTRAR_DT_LOGIN_VL_VARIAVEL_CONTRATO")]
        public bool FiltrarDataLoginValorVariavelContrato { get; set; }

        [Column(Name = "X_GERA_PDF_DANFE_TABELA_AUXILIAR")]
        public bool GeraPdfDanfeTabelaAuxiliar { get; set; }

        [Column(Name = "X_GERA_REGRA_OBS_EMISSAO_ENTRADA")]
        public bool GeraRegraObservacaoEmissaoEntrada { get; set; }

        [Column(Name = "X_GERAR_CODIGO_NOME_CLIENTE_OBS_NF")]
        public bool GerarCodigoNomeClienteObservacaoNf { get; set; }

        [Column(Name = "X_GERAR_EQUIPAMENTOS_ORDEM_SERVICO_CONTRATO")]
        public bool GerarEquipamentosOrdemServicoContrato { get; set; }

        [Column(Name = "X_GERAR_MENSAGEM_SIMPLES_NACIONAL_AUTOMATICO")]
        public bool GerarMensagemSimplesNacionalAutomatico { get; set; }

        [Column(Name = "X_GERAR_OBSERVACAO_REGRA_AUTOMATICO")]
        public bool GerarObservacaoRegraAutomatico { get; set; }

        [Column(Name = "X_IMPORTAR_FRETE_NF_DEVOLUCAO")]
        public bool ImportarFreteNfDevolucao { get; set; }

        [Column(Name = "X_IMPORTAR_IPI_XML_NFE_CADASTRO_PRODUTO")]
        public bool ImportarIpiXmlNfeCadastroProduto { get; set; }

        [Column(Name = "X_INCLUIR_ITENS_PESQUISA")]
        public bool IncluirItensPesquisa { get; set; }

        [Column(Name = "X_INFORMAR_DATA_CONFERENCIA_ENTREGA")]
        public bool InformarDataConferenciaEntrega { get; set; }

        [Column(Name = "X_INFORMAR_VALOR_UNITARIO_ST_MOBILE")]
        public bool InformarValorUnitarioStMobile { get; set; }

        [Column(Name = "X_INTEGRAR_IMAGEM")]
        public bool IntegrarImagem { get; set; }

        [Column(Name = "X_OBRIGATORIO_TRANSPORTADOR")]
        public bool ObrigatorioTransportador { get; set; }

        [Column(Name = "X_OBRIGATORIO_VEICULO")]
        public bool ObrigatorioVeiculo { get; set; }

        [Column(Name = "X_OBRIGATORIO_VEICULO_MONTAGEM_CARGA")]
        public bool ObrigatorioVeiculoMontagemCarga { get; set; }

        [Column(Name = "X_OBSERVACAO_ITEM_CONTRATO_VINCULADO")]
        public bool ObservacaoItemContratoVinculado { get; set; }

        [Column(Name = "X_PERMITIR_DESCONTO_CONDICAO_ESPECIAL_SUPERIOR_USUARIO")]
        public bool PermitirDescontoCondicaoEspecialSuperiorUsuario { get; set; }

        [Column(Name = "X_PERMITIR_DESCONTO_TBL_PRECO")]
        public bool PermitirDescontoTabelaPreco { get; set; }

        [Column(Name = "X_REPROCESSAR_IRRF_NF")]
        public bool ReprocessarIrrfNf { get; set; }

        [Column(Name = "X_REVALIDAR_BLOQUEAR_VENDAS_PRAZO")]
        public bool RevalidarBloquearVendasPrazo { get; set; }

        [Column(Name = "X_REVALIDAR_FRETE_OUTROS_ORIGEM")]
        public bool RevalidarFreteOutrosOrigem { get; set; }

        [Column(Name = "X_SERVICO_SEM_FATURAMENTO_MES")]
        public bool ServicoSemFaturamentoMes { get; set; }

        [Column(Name = "X_SINCRONIZAR_ESTOQUE_ZERADO")]
        public bool SincronizarEstoqueZerado { get; set; }

        [Column(Name = "X_SOLICITA_MENSAGEM_CANCELAMENTO_NF")]
        public bool SolicitaMensagemCancelamentoNf { get; set; }

        [Column(Name = "X_UTILIZA_DESTINO_OPERACAO")]
        public bool UtilizaDestinoOperacao { get; set; }

        [Column(Name = "X_UTILIZA_GERENCIAMENTO_LOTES")]
        public bool UtilizaGerenciamentoLotes { get; set; }

        /// <summary>
        /// ValidaEstoque and ValidarEstoque (further down) are bound to two separate columns,
        /// X_VALIDA_ESTOQUE and X_VALIDAR_ESTOQUE, so setting one leaves the other unchanged.
        /// </summary>
        [Column(Name = "X_VALIDA_ESTOQUE")]
        public bool ValidaEstoque { get; set; }

        [Column(Name = "X_VALIDAR_CREDITO_ORCAMENTO_IMPORTADO")]
        public bool ValidarCreditoOrcamentoImportado { get; set; }

        [Column(Name = "X_VALIDAR_CREDITO_ORDEM_SERVICO_IMPORTADO")]
        public bool ValidarCreditoOrdemServicoImportado { get; set; }

        [Column(Name = "X_VALIDAR_CREDITO_PEDIDO_IMPORTADO")]
        public bool ValidarCreditoPedidoImportado { get; set; }

        [Column(Name = "X_VALIDAR_DT_SERVIDOR_VALIDADE_CONTRATO")]
        public bool ValidarDataServidorValidadeContrato { get; set; }

        [Column(Name = "X_VALIDAR_ESTOQUE")]
        public bool ValidarEstoque { get; set; }

        [Column(Name = "X_VALIDAR_ESTOQUE_PRODUTO_SINCRONIZACAO")]
        public bool ValidarEstoqueProdutoSincronizacao { get; set; }

        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO")]
        public bool ValidarMelhorDiaFormaPagamento { get; set; }

        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO_OUTRAS_NF")]
        public bool ValidarMelhorDiaFormaPagamentoOutrasNf { get; set; }

        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_MONTAGEM_CARGA")]
        public bool ValidarPendenciaFinanceiraMontagemCarga { get; set; }

        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_ORCAMENTO_IMPORTADO")]
        public bool ValidarPendenciaFinanceiraOrcamentoImportado { get; set; }

        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA_PEDIDO_IMPORTADO")]
        public bool ValidarPendenciaFinanceiraPedidoImportado { get; set; }

        [Column(Name = "X_SUGERIR_PAGAMENTO_CARTAO")]
        public bool SugerarPagamentoCartao { get; set; }

        /// <summary>
        /// The property name and the column differ: this value is read from and written to
        /// X_EXPORTAR_PARCELAS_NOTA_FISCAL, so queries or SQL that use the column must use that
        /// name.
        /// </summary>
        [Column(Name = "X_EXPORTAR_PARCELAS_NOTA_FISCAL")]
        public bool AtualizarDataParcelasNotasFiscais { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_CLIENTE_NACIONAL")]
        public int CodigoClassificacaoClienteNacional { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_CLIENTE_ESTRANGEIRO")]
        public int CodigoClassificacaoClienteEstrangeiro { get; set; }

        /// <summary>
        /// Nullable&lt;int&gt; lets this column hold NULL; HasValue is false when no account is
        /// set, unlike the plain int codes above, which would read 0.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_DARF")]
        public Nullable<int> CodigoContaCorrenteDarf { get; set; }

        /// <summary>
        /// Unlike the two nullable DARF codes around it, this one is a plain int, so the column
        /// must never be NULL.
        /// </summary>
        [Column(Name = "CD_HISTORICO_CONTABIL_DARF")]
        public int CodigoHistoricoContabilDarf { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_DARF")]
        public Nullable<int> CodigoContaContabilDarf { get; set; }

        /// <summary>
        /// Nullable, so "not set" (null) stays distinct from a stored 0.
        /// </summary>
        [Column(Name = "CD_STONE_TIPO_FLUXO")]
        public Nullable<int> TipoFluxo { get; set; }

        [Column(Name = "DS_STONE_URL_WEBHOOK")]
        public string UrlWebhook { get; set; }

        [Column(Name = "DS_STONE_CHAVE_ATIVACAO")]
        public string ChaveAtivacao { get; set; }

        [Column(Name = "DS_STONE_AMK_ATIVACAO")]
        public string AmkAtivacao { get; set; }
        
        /// <summary>
        /// Stored as a string even though the column uses the CD_ prefix that the int codes
        /// elsewhere use, so it is compared as text and may be null.
        /// </summary>
        [Column(Name = "CD_TIPO_DOCUMENTO_DEVOLUCAO")]
        public string CodigoTipoDocumentoDevolucao { get; set; }

        [Column(Name = "X_TRANSMITIR_NFE_AUTOMATICAMENTE_APOS_PAGAMENTO")]
        public bool TransmitirNfeAutomaticamenteAposPagamento { get; set; }
    }
}
