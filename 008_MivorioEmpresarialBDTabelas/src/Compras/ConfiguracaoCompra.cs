/*
 * Maps one purchasing settings row from TBL_CONFIGURACOES_COMPRAS to a typed LinqToDB object, with
 * each property bound by name to one column. Most columns are Boolean switches; the rest are a few
 * integer codes and scores and some text fields. The class has no logic: LinqToDB builds SQL from
 * the attributes and fills the properties when a row is loaded. Callers then read the switches
 * from the loaded object.
 */
using LinqToDB;
using LinqToDB.Mapping;
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    /// <summary>
    /// LinqToDB queries the table named in this string, not the class name. Renaming the class
    /// leaves the SQL unchanged, but changing this string points every query at another table.
    /// </summary>
    [TableAttribute(Name = "TBL_CONFIGURACOES_COMPRAS")]
    public class ConfiguracaoCompra : TabelaBase
    {
        /// <summary>
        /// LinqToDB uses this primary key to find the row on update and delete. SkipOnInsert leaves
        /// the column out of INSERT statements, so any value set before insert is not written and
        /// the key comes from the database.
        /// </summary>
        [ColumnAttribute(Name = "CD_CONFIGURACAO", IsPrimaryKey = true, SkipOnInsert = true)]
        public Int32 CodigoConfiguracao { get; set; }

        /// <summary>
        /// Company and branch are plain columns and not part of the key, so nothing in this mapping
        /// stops two settings rows for the same company and branch.
        /// </summary>
        [ColumnAttribute(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [ColumnAttribute(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        /// <summary>
        /// Every switch here is a non-nullable Boolean. An object created in code and inserted
        /// without setting a switch writes false to that switch's X_ column.
        /// </summary>
        [ColumnAttribute(Name = "X_SOLICITA_AUTORIZAR_ORDEM_COMPRA")]
        public Boolean BoolSolicitaAutorizarOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_ATUALIZA_STATUS_ORDEM_COMPRA_AUTORIZADA")]
        public Boolean BoolAtualizaStatusOrdemCompraAutorizada { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_SOMENTE_ORDEM_COMPRA_AUTORIZADA_IMPORTACAO")]
        public Boolean BoolExibirSomenteOrdemCompraAutorizadaImportacao { get; set; }

        [ColumnAttribute(Name = "X_ALTERA_ORDEM_COMPRA_AUTORIZADA")]
        public Boolean BoolAlteraOrdemCompraAutorizada { get; set; }

        [ColumnAttribute(Name = "X_PERMITE_NF_COMPRA_SEM_ORDEM_COMPRA")]
        public Boolean BoolPermiteNfCompraSemOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_IMPORTA_ORDEM_COMPRA_SOMENTE_USUARIO_LANCOU")]
        public Boolean BoolImportaOrdemCompraSomenteUsuarioLancou { get; set; }

        [ColumnAttribute(Name = "X_EXCLUIR_CUSTOS_DESDOBRADOS_AO_CANCELAR_NF")]
        public Boolean BoolExcluirCustosDesdobradosAoCancelarNf { get; set; }

        [ColumnAttribute(Name = "X_EXCLUIR_LANCAMENTO_CTB_AO_CANCELAR_NF")]
        public Boolean BoolExcluirLancamentoCtbAoCancelarNf { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_PARCELAS_AUTOMATICAMENTE")]
        public Boolean BoolDetalharParcelasAutomaticamente { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE")]
        public Boolean BoolDetalharCustosAutomaticamente { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_IMPOSTO_RETIDO_AUTOMATICAMENTE")]
        public Boolean BoolDetalharImpostoRetidoAutomaticamente { get; set; }

        [ColumnAttribute(Name = "X_DESDOBRAR_CUSTO_ITEM_NF_ENTRADA")]
        public Boolean BoolDesdobrarCustoItemNfEntrada { get; set; }

        [ColumnAttribute(Name = "X_FINALIZA_ENTRADA_POR_TRANSFERENCIA_AUTOMATICA")]
        public Boolean BoolFinalizaEntradaPorTransferenciaAutomatica { get; set; }

        /// <summary>
        /// This property has no Bool prefix, unlike its neighbours. Code refers to the property
        /// name while SQL uses the column name, so search for both when tracing this setting.
        /// </summary>
        [ColumnAttribute(Name = "X_VALIDA_ESTOQUE_SOLICITACAO")]
        public Boolean ValidaEstoqueSolicitacao { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_CONSULTA_ESTOQUE")]
        public Boolean BoolExibirConsultaEstoque { get; set; }

        [ColumnAttribute(Name = "X_GRAVAR_ITENS_PESQUISA")]
        public Boolean BoolGravarItensPesquisa { get; set; }

        [ColumnAttribute(Name = "X_VALIDAR_SALDO_IMPORTACAO_NF_ENTRADA_PARCIAL")]
        public Boolean BoolValidarSaldoImportacaoNfEntradaParcial { get; set; }

        [ColumnAttribute(Name = "X_VALIDAR_SALDO_IMPORTACAO_ORDEM_COMPRA_PARCIAL")]
        public Boolean BoolValidarSaldoImportacaoOrdemCompraParcial { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_ORDEM_COMPRA_PENDENTE_TODAS_FILIAIS")]
        public Boolean BoolExibirOrdemCompraPendenteTodasFiliais { get; set; }

        /// <summary>
        /// This code and the status code below are nullable. The column can therefore hold NULL,
        /// and a new object inserts NULL unless a code is assigned.
        /// </summary>
        [ColumnAttribute(Name = "CD_TIPO_ATENDIMENTO")]
        public Int32? CodigoTipoAtendimento { get; set; }

        [ColumnAttribute(Name = "CD_STATUS_SITUACAO")]
        public Int32? CodigoStatusSituacao { get; set; }

        /// <summary>
        /// This is a non-nullable integer with no range enforced here. It inserts 0 unless set.
        /// </summary>
        [ColumnAttribute(Name = "NR_ORDENACAO_ITEM_NF_COMPRA")]
        public Int32 NumeroOrdenacaoItemNfCompra { get; set; }

        [ColumnAttribute(Name = "X_IMPORTAR_CODIGO_BARRAS_XML_NFE")]
        public Boolean BoolImportarCodigoBarrasXmlNfe { get; set; }

        [ColumnAttribute(Name = "X_NOME_PADRAO_TRANSPORTADOR")]
        public Boolean BoolNomePadraoTransportador { get; set; }

        [ColumnAttribute(Name = "X_GRAVAR_EMAIL_COTACAO_MULTIPLA")]
        public Boolean BoolGravarEmailCotacaoMultipla { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_PRODUTO_USO_CONSUMO_SOLICITACAO_TRANSFERENCIA")]
        public Boolean BoolExibirProdutoUsoConsumoSolicitacaoTransferencia { get; set; }

        [ColumnAttribute(Name = "X_OBRIGATORIO_INFORMAR_CENTRO_CUSTO_ITEM_ORDEM_COMPRA")]
        public Boolean BoolObrigatorioInformarCentroCustoItemOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_IMPRIMIR_LANCAMENTO_ATUAL_FINALIZAR_LANCAMENTO")]
        public Boolean BoolImprimirLancamentoAtualFinalizarLancamento { get; set; }

        [ColumnAttribute(Name = "X_VERIFICAR_QTDE_NF_ORDEM_COMPRA_IMPORTADA")]
        public Boolean BoolVerificarQtdeNfOrdemCompraImportada { get; set; }

        [ColumnAttribute(Name = "X_GERAR_ADIANTAMENTO_DEVOLUCAO_NF")]
        public Boolean BoolGerarAdiantamentoDevolucaoNf { get; set; }

        [ColumnAttribute(Name = "X_DESCONTAR_RETIDOS_CONFORME_CONFIGURACAO_FORMA_PAGAMENTO")]
        public Boolean BoolDescontarRetidosConformeConfiguracaoFormaPagamento { get; set; }

        [ColumnAttribute(Name = "X_VALIDAR_GRADE_TRIBUTARIA_IMPORTACAO_ORDEM_COMPRA")]
        public Boolean BoolValidarGradeTributariaImportacaoOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_GERAR_ORDEM_COMPRA_COTACAO_SEM_AUTORIZACAO")]
        public Boolean BoolGerarOrdemCompraCotacaoSemAutorizacao { get; set; }

        [ColumnAttribute(Name = "X_GERAR_QUALIFICACAO_FORNECEDOR_AUTOMATICAMENTE_IMPORTACAO_OC")]
        public Boolean BoolGerarQualificacaoFornecedorAutomaticamenteImportacaoOc { get; set; }

        /// <summary>
        /// Both grades are plain integers that this class does not check. An object inserted
        /// without setting them writes 0 for each.
        /// </summary>
        [ColumnAttribute(Name = "NR_NOTA_QUALIFICACAO_OC_ATRASADA")]
        public Int32 NumeroNotaQualificacaoOcAtrasada { get; set; }

        [ColumnAttribute(Name = "NR_NOTA_QUALIFICACAO_OC_DENTRO_PRAZO")]
        public Int32 NumeroNotaQualificacaoOcDentroPrazo { get; set; }

        [ColumnAttribute(Name = "X_GERAR_CONFERENCIA_NF_ENTRADA_IMPORTAR_XML")]
        public Boolean BoolGerarConferenciaNfEntradaImportarXml { get; set; }

        /// <summary>
        /// This is another property without the Bool prefix; its column is
        /// X_VALIDAR_QUANTIDADE_IMPORTAR_XML_ORDEM_COMPRA.
        /// </summary>
        [ColumnAttribute(Name = "X_VALIDAR_QUANTIDADE_IMPORTAR_XML_ORDEM_COMPRA")]
        public Boolean ValidarQuantidadeImportarXmlOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_DESDOBRAMENTO_CUSTOS_ITENS_NOTA_COMPRA")]
        public Boolean BoolDetalharDesdobramentoCustosItensNotaCompra { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE_ORDEM_COMPRA")]
        public Boolean BoolDetalharCustosAutomaticamenteOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_DETALHAR_ABRIR_CUSTOS_AUTOMATICAMENTE_ITENS_ORDEM_COMPRA")]
        public Boolean BoolDetalharAbrirCustosAutomaticamenteItensOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_DEDUZIR_ESTOQUE_ATUAL_SUGESTAO_COMPRA")]
        public Boolean BoolDeduzirEstoqueAtualSugestaoCompra { get; set; }

        /// <summary>
        /// The property spells out DataEntrega while the column uses DT_ENTREGA. Renaming the
        /// property affects only code, and changing the Name string affects only the database side.
        /// </summary>
        [ColumnAttribute(Name = "X_CALCULAR_PARCELAS_DE_ACORDO_COM_DT_ENTREGA")]
        public Boolean BoolCalcularParcelasDeAcordoComDataEntrega { get; set; }

        [ColumnAttribute(Name = "X_IMPORTAR_COTACAO_PARCIAL")]
        public Boolean BoolImportarCotacaoParcial { get; set; }

        [ColumnAttribute(Name = "X_SUGERIR_VALOR_COMPRA_FORNECEDOR")]
        public Boolean BoolSugerirValorCompraFornecedor { get; set; }

        [ColumnAttribute(Name = "X_OBRIGATORIO_FORNECEDOR_DESTINO_SPED_SINTEGRA")]
        public Boolean BoolObrigatorioFornecedorDestinoSpedSintegra { get; set; }

        [ColumnAttribute(Name = "X_VALIDA_VALOR_UNITARIO_ORDEM_COMPRA_IMPORTAR_XML")]
        public Boolean BoolValidaValorUnitarioOrdemCompraImportarXml { get; set; }

        [ColumnAttribute(Name = "X_PESQUISA_PRODUTO_CODIGO_BARRAS_XML")]
        public Boolean BoolPesquisaProdutoCodigoBarrasXml { get; set; }

        [ColumnAttribute(Name = "X_FINALIZA_CTE_IMPORTADO")]
        public Boolean BoolFinalizaCteImportado { get; set; }

        [ColumnAttribute(Name = "X_OBRIGA_CONTA_CONTABIL")]
        public Boolean BoolObrigaContaContabil { get; set; }

        [ColumnAttribute(Name = "X_PERMITE_IMPORTAR_XML_DIFERENTE_FILIAL")]
        public Boolean BoolPermiteImportarXmlDiferenteFilial { get; set; }

        [ColumnAttribute(Name = "X_COPIAR_DESDOBRAMENTO_CUSTO_ORDEM_COMPRA")]
        public Boolean BoolCopiarDesdobramentoCustoOrdemCompra { get; set; }

        /// <summary>
        /// This is a plain integer; the mapping does not limit or interpret its value.
        /// </summary>
        [ColumnAttribute(Name = "NR_CUSTO_SUGESTAO_COMPRA")]
        public Int32 NumeroCustoSugestaoCompra { get; set; }

        /// <summary>
        /// String properties in this class have no initializer. A new object therefore carries null
        /// and inserts NULL unless the text is filled in.
        /// </summary>
        [ColumnAttribute(Name = "DS_REGRA")]
        public String DescricaoRegra { get; set; }

        [ColumnAttribute(Name = "X_VERIFICAR_FORNECEDOR_ORDEM_COMPRA")]
        public Boolean BoolVerificarFornecedorOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_GERAR_OBSERVACOES_AUTOMATICAS_SOLICITACAO_COMPRA")]
        public Boolean BoolGerarObservacoesAutomaticasSolicitacaoCompra { get; set; }

        [ColumnAttribute(Name = "X_GERAR_OBSERVACOES_AUTOMATICAS_COTACAO_COMPRA")]
        public Boolean BoolGerarObservacoesAutomaticasCotacaoCompra { get; set; }

        /// <summary>
        /// Neither property name matches its column name closely: ImportarItensArquivoCsv maps to
        /// X_IMPORTAR_ITENS_CSV, and ValorUnitarioZerado maps to X_VALOR_UNITARIO_ZERADO.
        /// </summary>
        [ColumnAttribute(Name = "X_IMPORTAR_ITENS_CSV")]
        public Boolean ImportarItensArquivoCsv { get; set; }

        [ColumnAttribute(Name = "X_VALOR_UNITARIO_ZERADO")]
        public Boolean ValorUnitarioZerado { get; set; }

        [ColumnAttribute(Name = "X_DESCONSIDERAR_FINANCEIRO_XML_IMPORTACAO")]
        public Boolean DesconsiderarFinanceiroXmlImportacao { get; set; }

        /// <summary>
        /// The client id and client secret are stored as ordinary string columns on the settings
        /// row. Like DS_REGRA, they start as null on a new object.
        /// </summary>
        [ColumnAttribute(Name = "DS_CHAVE_CLIENT_ID")]
        public String DescricaoChaveClientId { get; set; }

        [ColumnAttribute(Name = "DS_SENHA_CLIENT_SECRET")]
        public String DescricaoSenhaClientSecret { get; set; }
    }
}
