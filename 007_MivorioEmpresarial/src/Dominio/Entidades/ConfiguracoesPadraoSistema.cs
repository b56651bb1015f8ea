/*
 * Holds one row of TBL_CONFIGURACOES_PADRAO_SISTEMA as a LINQ to SQL entity, with one property per
 * column and no behaviour. A DataContext reads and saves the row through the Table and Column
 * attributes, matching each Name string exactly against the database. Unlike ComprasSolicitacao,
 * nearly all value members here are non-nullable bool, int, decimal or DateTime. A NULL in any of
 * those columns therefore makes loading the row throw instead of yielding a default.
 */
using System;
using System.Data.Linq.Mapping;
namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// The table is found by this string alone. Renaming the class leaves the generated SQL
    /// unchanged.
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_PADRAO_SISTEMA")]
    public class ConfiguracoesPadraoSistema
    {
        /// <summary>
        /// cdConfiguracao is the only key, so the DataContext identity cache and every UPDATE or
        /// DELETE find the row by it. It is not IsDbGenerated, so an insert writes the property's
        /// current value, which is 0 on a new object unless assigned.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int cdConfiguracao { get; set; }

        /// <summary>
        /// cdUsuario and cdUsuarioat are plain int columns. Nothing in this class links them to a
        /// user record or fills them automatically.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        /// <summary>
        /// A new instance starts with every bool flag false. An insert writes false for any flag
        /// the caller did not set.
        /// </summary>
        [Column(Name = "X_USA_ATALHO_MENU")]
        public bool xUsaAtalhoMenu { get; set; }

        /// <summary>
        /// Declared as DateTime rather than DateTime?, so a new instance holds DateTime.MinValue
        /// until assigned, and an insert sends that value.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        /// <summary>
        /// No column sets UpdateCheck, so it defaults to Always. SubmitChanges then puts the
        /// original value of this and every other mapped column into the WHERE clause. If any of
        /// them changed in the database after the row was read, no row matches and a
        /// ChangeConflictException is raised.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "X_IDENTIFICACAO_MATERIAL_OBS")]
        public bool xIdentificacaoMaterialObs { get; set; }

        [Column(Name = "X_PESQUISA_CODIGO_IDENTIFICACAO_VINCULADOS")]
        public bool xPesquisaCodigoIdentificacaoVinculados { get; set; }

        [Column(Name = "X_BLOQUEIA_FORMA_PAGAMENTO_PESQUISA_TABELA_PRECO")]
        public bool xBloqueiaFormaPagamentoPesquisaTabelaPreco { get; set; }

        [Column(Name = "X_ATUALIZA_VALORES_ALTERAR_FORMA_PAGAMENTO_TABELA_PRECO")]
        public bool xAtualizaValoresAlterarFormaPagamentoTabelaPreco { get; set; }

        /// <summary>
        /// nrFormatoLetras and the other NR_ integer options hold codes whose meaning this class
        /// does not define. Any int is accepted and written as is.
        /// </summary>
        [Column(Name = "NR_FORMATO_LETRAS")]
        public int nrFormatoLetras { get; set; }

        [Column(Name = "X_NOVO_REGISTRO_GRAVAR_DETALHAMENTO")]
        public bool xNovoRegistroGravarDetalhamento { get; set; }

        [Column(Name = "X_PERMITIR_ITEM_DUPLICADO")]
        public bool xPermitirItemDuplicado { get; set; }

        [Column(Name = "X_PERMITIR_PRODUTO_MESMO_CODIGO_BARRA")]
        public bool xPermitirProdutoMesmoCodigoBarra { get; set; }

        [Column(Name = "X_EXIBIR_ESTOQUE_PESQUISA_MATERIAIS")]
        public bool xExibirEstoquePesquisaMateriais { get; set; }

        [Column(Name = "X_MOSTRAR_TODOS_PRODUTOS_PROMOCAO")]
        public bool xMostrarTodosProdutosPromocao { get; set; }

        [Column(Name = "X_BLOQUEAR_DESCONTO_CABECALHO_ITEM")]
        public bool xBloquearDescontoCabecalhoItem { get; set; }

        [Column(Name = "X_PERMITIR_PRODUTO_MESMO_CODIGO_IDENTIFICACAO")]
        public bool xPermitirProdutoMesmoCodigoIdentificacao { get; set; }

        /// <summary>
        /// Name strings are matched literally against the database, so X_ZERAR_DECONTO_ITEM must
        /// keep the column's exact spelling even if the property is renamed.
        /// </summary>
        [Column(Name = "X_ZERAR_DECONTO_ITEM")]
        public bool xZerarDecontoItem { get; set; }

        [Column(Name = "X_RECALCULAR_CUSTO_CONTAGEM")]
        public bool xRecalcularCustoContagem { get; set; }

        [Column(Name = "X_EXIBIR_CONTAS_DEPENDENTES_PESQUISA_CTB")]
        public bool xExibirContasDependentesPesquisaCtb { get; set; }

        [Column(Name = "X_GERAR_LOTE_CONSUMO_IGUAL_LOTE_PRODUZIDO_ORDEM_PRODUCAO")]
        public bool xGerarLoteConsumoIgualLoteProduzidoOrdemProducao { get; set; }

        [Column(Name = "NR_FILTRO_PADRAO_MONTAGEM_CARGA")]
        public int nrFiltroPadraoMontagemCarga { get; set; }

        [Column(Name = "X_PERMITIR_ITEM_DUPLICADO_ENTRADAS")]
        public bool xPermitirItemDuplicadoEntradas { get; set; }

        /// <summary>
        /// This general method code and the suffixed variants further down (NfEntrada,
        /// NfEntradaTrf, NfVenda, Pdv, OutrasNf, Contagem) are separate columns. The class never
        /// falls back from one to another, so reading a variant never returns this value.
        /// </summary>
        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS")]
        public int nrMetodoConferenciaProdutos { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTOS")]
        public bool xConferenciaProdutos { get; set; }

        /// <summary>
        /// The three PR_CURVA_ABC_ values are independent decimals with no check on order or total.
        /// For example, 80, 15 and 5 are kept as given, and so are 50, 50 and 50.
        /// </summary>
        [Column(Name = "PR_CURVA_ABC_A")]
        public decimal prCurvaAbcA { get; set; }

        [Column(Name = "PR_CURVA_ABC_B")]
        public decimal prCurvaAbcB { get; set; }

        [Column(Name = "PR_CURVA_ABC_C")]
        public decimal prCurvaAbcC { get; set; }

        /// <summary>
        /// Each X_CONFERENCIA_PRODUTOS_ flag is stored and read on its own. Setting
        /// xConferenciaProdutos does not change these flags, and setting them does not change it.
        /// </summary>
        [Column(Name = "X_CONFERENCIA_PRODUTOS_NF_ENTRADA")]
        public bool xConferenciaProdutosNfEntrada { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTOS_NF_ENTRADA_TRF")]
        public bool xConferenciaProdutosNfEntradaTrf { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTOS_NF_VENDA")]
        public bool xConferenciaProdutosNfVenda { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTOS_CONTAGEM")]
        public bool xConferenciaProdutosContagem { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTOS_PDV")]
        public bool xConferenciaProdutosPdv { get; set; }

        [Column(Name = "X_DIGITAR_QUANTIDADE_CONFERENCIA_PRODUTOS")]
        public bool xDigitarQuantidadeConferenciaProdutos { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_NF_ENTRADA")]
        public int nrMetodoConferenciaProdutosNfEntrada { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_NF_ENTRADA_TRF")]
        public int nrMetodoConferenciaProdutosNfEntradaTrf { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_NF_VENDA")]
        public int nrMetodoConferenciaProdutosNfVenda { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_PDV")]
        public int nrMetodoConferenciaProdutosPdv { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_OUTRAS_NF")]
        public int nrMetodoConferenciaProdutosOutrasNf { get; set; }

        [Column(Name = "NR_METODO_CONFERENCIA_PRODUTOS_CONTAGEM")]
        public int nrMetodoConferenciaProdutosContagem { get; set; }

        [Column(Name = "X_CLASSIFICACAO_CLIENTE_OBRIGATORIO")]
        public bool xClassificacaoClienteObrigatorio { get; set; }

        [Column(Name = "X_CONTABILIZA_BAIXA_OUTRA_FILIAL")]
        public bool xContabilizaBaixaOutraFilial { get; set; }

        /// <summary>
        /// Property and column names stay abbreviated exactly as written. Only the Name string has
        /// to match the database.
        /// </summary>
        [Column(Name = "X_LIB_EXT_NEG")]
        public bool xLibExtNeg { get; set; }

        [Column(Name = "X_EXIBIR_ADIANTAMENTO_TODAS_FILIAIS")]
        public bool xExibirAdiantamentoTodasFiliais { get; set; }

        [Column(Name = "X_EXIBIR_ITENS_DEVOLUCAO_CUPOM")]
        public bool xExibirItensDevolucaoCupom { get; set; }

        [Column(Name = "X_PERMITIR_DEVOLUCAO_PARCIAL_CUPOM")]
        public bool xPermitirDevolucaoParcialCupom { get; set; }

        [Column(Name = "X_CONTA_CORRENTE_OBRIGATORIA_REL_FINANCEIRO_EXTRATO")]
        public bool xContaCorrenteObrigatoriaRelFinanceiroExtrato { get; set; }

        [Column(Name = "X_PERMITIR_COD_IDENTIFICACAO_IGUAL_DETALHAMENTO")]
        public bool xPermitirCodIdentificacaoIgualDetalhamento { get; set; }

        [Column(Name = "X_PERMITIR_COD_IDENTIFICACAO_IGUAL_CODBARRA_DETALHAMENTO")]
        public bool xPermitirCodIdentificacaoIgualCodbarraDetalhamento { get; set; }

        [Column(Name = "X_UTILIZAR_DESCONTO_QUANTIDADE")]
        public bool xUtilizarDescontoQuantidade { get; set; }

        [Column(Name = "X_BLOQUEAR_REGISTROS_EM_EDICAO")]
        public bool xBloquearRegistrosEmEdicao { get; set; }

        [Column(Name = "NR_MAPA_LOCALIZACAO")]
        public int nrMapaLocalizacao { get; set; }

        [Column(Name = "X_RATEAR_DESCONTO_PRODUTO_PROMOCAO")]
        public bool xRatearDescontoProdutoPromocao { get; set; }

        /// <summary>
        /// Path strings such as this one may load as null or empty. The class does not check them
        /// for existence or format.
        /// </summary>
        [Column(Name = "DS_CAMINHO_IMPORTAR_NFE")]
        public string dsCaminhoImportarNfe { get; set; }

        [Column(Name = "DS_CAMINHO_IMPORTAR_CTE")]
        public string dsCaminhoImportarCte { get; set; }

        [Column(Name = "X_PERMITIR_ENTIDADE_DUPLICADA")]
        public bool xPermitirEntidadeDuplicada { get; set; }

        [Column(Name = "X_CONTROLAR_ESTOQUE_SERVICOS")]
        public bool xControlarEstoqueServicos { get; set; }

        [Column(Name = "X_PERMITIR_ALTERAR_CLIENTE_LANCAMENTOS_SAIDA")]
        public bool xPermitirAlterarClienteLancamentosSaida { get; set; }

        [Column(Name = "X_ENVIAR_EMAIL_TRANSPORTADOR")]
        public bool xEnviarEmailTransportador { get; set; }

        [Column(Name = "X_ATUALIZAR_TABELA_PRECO_ALTERAR_VL_VENDA_PRODUTO")]
        public bool xAtualizarTabelaPrecoAlterarVlVendaProduto { get; set; }

        [Column(Name = "X_CONFIGURA_COLUNA_GRID_PESQUISA")]
        public bool xConfiguraColunaGridPesquisa { get; set; }

        [Column(Name = "X_CONTABILIZAR")]
        public bool xContabilizar { get; set; }

        [Column(Name = "X_ATUALIZAR_CONTA_CONTABIL_ATUALIZAR_ENTIDADE")]
        public bool xAtualizarContaContabilAtualizarEntidade { get; set; }

        [Column(Name = "X_VALIDAR_DESCONTO_MARCA")]
        public bool xValidarDescontoMarca { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_PEDIDOS_PROPRIOS")]
        public bool xVendedorVisualizaSomentePedidosProprios { get; set; }

        [Column(Name = "X_VALIDAR_FILIAL_PRODUTO_PROMOCAO")]
        public bool xValidarFilialProdutoPromocao { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_NOTA_VENDA_PROPRIOS")]
        public bool xVendedorVisualizaSomenteNotaVendaProprios { get; set; }

        [Column(Name = "X_EXIBIR_PRODUTO_INATIVO_CONSULTA_ESTOQUE")]
        public bool xExibirProdutoInativoConsultaEstoque { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_ORCAMENTOS_PROPRIOS")]
        public bool xVendedorVisualizaSomenteOrcamentosProprios { get; set; }

        [Column(Name = "X_ATUALIZAR_OBSERVACAO_ITEM_SERIE")]
        public bool xAtualizarObservacaoItemSerie { get; set; }

        [Column(Name = "X_GRUPO_CLIENTE_OBRIGATORIO")]
        public bool xGrupoClienteObrigatorio { get; set; }

        [Column(Name = "X_PERMISSAO_USUARIO_FILIAL")]
        public bool xPermissaoUsuarioFilial { get; set; }

        [Column(Name = "X_IMPRIMIR_BOLETO_GERAR_DANFE")]
        public bool xImprimirBoletoGerarDanfe { get; set; }

        /// <summary>
        /// This is a plain int, so a zero or negative copy count loads and saves here without
        /// complaint.
        /// </summary>
        [Column(Name = "NR_COPIAS_GERAR_DANFE")]
        public int nrCopiasGerarDanfe { get; set; }

        [Column(Name = "NR_PADRAO_CONFIGURACAO_COLUNAS_PESQUISAS")]
        public int nrPadraoConfiguracaoColunasPesquisas { get; set; }

        [Column(Name = "X_SUGERIR_DATA_LANCAMENTO_DESDOBRAMENTO")]
        public bool xSugerirDataLancamentoDesdobramento { get; set; }

        [Column(Name = "X_GRAVAR_CODIGO_VENDEDOR_EXTERNO_CADASTRO_NOVO_CLIENTE")]
        public bool xGravarCodigoVendedorExternoCadastroNovoCliente { get; set; }

        [Column(Name = "X_VALIDAR_CLIENTES_FILIAL")]
        public bool xValidarClientesFilial { get; set; }

        [Column(Name = "X_ENVIAR_EMAIL_NOTAS_FATURAMENTO")]
        public bool xEnviarEmailNotasFaturamento { get; set; }

        [Column(Name = "X_GRAVAR_SERIE_AO_DIGITAR")]
        public bool xGravarSerieAoDigitar { get; set; }

        [Column(Name = "X_EMAIL_CLIENTE_OBRIGATORIO")]
        public bool xEmailClienteObrigatorio { get; set; }

        [Column(Name = "X_DDD_TELEFONE_CLIENTE_OBRIGATORIO")]
        public bool xDddTelefoneClienteObrigatorio { get; set; }

        [Column(Name = "X_VALIDAR_NATUREZA_SAIDA_GRADE_TRIBUTARIA")]
        public bool xValidarNaturezaSaidaGradeTributaria { get; set; }

        [Column(Name = "NR_PADRAO_ORDENACAO_ESTOQUE_PESQUISA_MATERIAIS")]
        public int nrPadraoOrdenacaoEstoquePesquisaMateriais { get; set; }

        [Column(Name = "NR_TEMPO_MESES_CALCULO_SUGESTAO_COMPRA")]
        public int nrTempoMesesCalculoSugestaoCompra { get; set; }

        [Column(Name = "X_CRIAR_CONTA_CONTABIL_PLANO_TODAS_EMPRESAS")]
        public bool xCriarContaContabilPlanoTodasEmpresas { get; set; }

        [Column(Name = "X_VALIDAR_ENTIDADES_ESPECIFICAS_MATERIAL")]
        public bool xValidarEntidadesEspecificasMaterial { get; set; }

        [Column(Name = "X_VERIFICAR_LIMITE_PRODUTO_PF_ANTES_DT_VENCIMENTO_PF")]
        public bool xVerificarLimiteProdutoPfAntesDtVencimentoPf { get; set; }

        [Column(Name = "X_VERIFICAR_LIMITE_PRODUTO_EXERCITO_ANTES_DT_VENCIMENTO_EXERCITO")]
        public bool xVerificarLimiteProdutoExercitoAntesDtVencimentoExercito { get; set; }

        [Column(Name = "X_VALIDAR_PESSOAS_AUTORIZADAS")]
        public bool xValidarPessoasAutorizadas { get; set; }

        [Column(Name = "X_PERMITE_ALTERAR_VEICULOS_NOVOS")]
        public bool xPermiteAlterarVeiculosNovos { get; set; }

        [Column(Name = "NR_METODO_PERIODO_CONTABIL")]
        public int nrMetodoPeriodoContabil { get; set; }

        [Column(Name = "X_SUGERIR_ALMOXARIFADO_CONSULTA_ESTOQUE")]
        public bool xSugerirAlmoxarifadoConsultaEstoque { get; set; }

        [Column(Name = "DS_CAMINHO_EXPORTAR_NFSE")]
        public string dsCaminhoExportarNfse { get; set; }

        [Column(Name = "X_DESDOBRAMENTO_CUSTO_OBRIGATORIO")]
        public bool xDesdobramentoCustoObrigatorio { get; set; }

        [Column(Name = "X_GERA_CODIGO_BARRAS_PRODUTOS_NOVOS")]
        public bool xGeraCodigoBarrasProdutosNovos { get; set; }

        [Column(Name = "X_BLOQUEAR_LCTO_DIAS_VENDA_VENCIDO")]
        public bool xBloquearLctoDiasVendaVencido { get; set; }

        /// <summary>
        /// Declared as int although its X_-prefixed neighbours are bool, so callers must treat it
        /// as a number. A stored 2 reads back as 2, not as true.
        /// </summary>
        [Column(Name = "X_UTILIZA_CUSTO_MEDIO_MATRIZ_INVENTARIO")]
        public int xUtilizaCustoMedioMatrizInventario { get; set; }

        [Column(Name = "X_ENVIAR_NOME_FANTASIA_EMAIL_NOTA_FISCAL")]
        public bool xEnviarNomeFantasiaEmailNotaFiscal { get; set; }

        [Column(Name = "X_PERMITIR_MULTIPLOS_LOGINS")]
        public bool xPermitirMultiplosLogins { get; set; }

        [Column(Name = "X_INFORMAR_MOTIVO_ALTERACAO_PRECO_VENDA")]
        public bool xInformarMotivoAlteracaoPrecoVenda { get; set; }

        [Column(Name = "X_USA_OPTIONS_CONSULTA_ESTOQUE")]
        public bool xUsaOptionsConsultaEstoque { get; set; }

        /// <summary>
        /// Like the other NR_HORA_ columns, this hour is an unconstrained int. A value such as 25
        /// or -1 is stored and loaded unchanged by this class.
        /// </summary>
        [Column(Name = "NR_HORA_EXECUTAR_INTEGRACAO_BASF")]
        public int nrHoraExecutarIntegracaoBasf { get; set; }

        [Column(Name = "X_AJUSTEIDENTITY")]
        public bool xAjusteidentity { get; set; }

        [Column(Name = "X_AJUSTEINDICE")]
        public bool xAjusteindice { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_AJUSTES")]
        public int nrHoraExecutarAjustes { get; set; }

        [Column(Name = "X_BACKUP_AUTOMATICO")]
        public bool xBackupAutomatico { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_BACKUP")]
        public int nrHoraExecutarBackup { get; set; }

        /// <summary>
        /// Retention is kept as a day count in an int. Zero and negative values pass through this
        /// class unchecked.
        /// </summary>
        [Column(Name = "NR_DIAS_MANTER_BACKUP")]
        public int nrDiasManterBackup { get; set; }

        [Column(Name = "DS_CAMINHO_SERVIDOR_BACKUP")]
        public string dsCaminhoServidorBackup { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_INTEGRACAO_RALSAREX")]
        public int nrHoraExecutarIntegracaoRalsarex { get; set; }

        /// <summary>
        /// nrIntervaloEz and dtUltimaIntegracaoEz are the only nullable value members in this
        /// class. A NULL in either column loads as null, so readers must check HasValue before
        /// using them.
        /// </summary>
        [Column(Name = "NR_INTERVALO_EZ")]
        public int? nrIntervaloEz { get; set; }

        [Column(Name = "DT_ULTIMA_INTEGRACAO_EZ")]
        public DateTime? dtUltimaIntegracaoEz { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_AUDITORIA")]
        public int nrHoraExecutarAuditoria { get; set; }

        [Column(Name = "X_CLIENTE_SIMPLIFICADO_BLOQUEAR_VENDAS_A_PRAZO")]
        public bool xClienteSimplificadoBloquearVendasAPrazo { get; set; }

        [Column(Name = "X_UTILIZAR_CODIGO_INTERNO_IMPORTACAO_XML")]
        public bool xUtilizarCodigoInternoImportacaoXml { get; set; }

        /// <summary>
        /// This property drops the x prefix used elsewhere. LINQ queries must use the property name
        /// UtilizaTagsComprasGovernamentais, while the generated SQL still uses the column name in
        /// the attribute.
        /// </summary>
        [Column(Name = "X_UTILIZA_TAGS_COMPRAS_GOVERNAMENTAIS")]
        public bool UtilizaTagsComprasGovernamentais { get; set; }
    }
}
