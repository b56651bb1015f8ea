using Mivorio.Empresarial.Entities.Faturamento;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Compras
{
    /// <summary>
    /// Each row holds the purchasing settings for one company and branch (CD_EMPRESA, CD_FILIAL).
    /// Every mapped property must match a column in TBL_CONFIGURACOES_COMPRAS by name, or LINQ to
    /// SQL queries on this table fail.
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_COMPRAS")]
    public class ConfiguracoesCompras : IConfiguracao
    {
        /// <summary>
        /// Primary key that LINQ to SQL uses to identify the row when tracking changes and issuing
        /// updates or deletes. Do not change it on a loaded instance.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Company that owns this configuration. It is read together with CodigoFilial to pick the
        /// settings for a branch.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Branch that this configuration applies to, within the company in CodigoEmpresa.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Solicitar autorizar ordem de compra.
        /// </summary>
        [Column(Name = "X_SOLICITA_AUTORIZAR_ORDEM_COMPRA")]
        public bool BoolSolicitaAutorizarOrdemCompra { get; set; }

        /// <summary>
        /// Atualizar status da ordem de compra que foi autorizada.
        /// </summary>
        [Column(Name = "X_ATUALIZA_STATUS_ORDEM_COMPRA_AUTORIZADA")]
        public bool BoolAtualizaStatusOrdemCompraAutorizada { get; set; }

        /// <summary>
        /// Exibir somente ordem de compra já autorizada.
        /// </summary>
        [Column(Name = "X_EXIBIR_SOMENTE_ORDEM_COMPRA_AUTORIZADA_IMPORTACAO")]
        public bool BoolExibirSomenteOrdemCompraAutorizadaImportacao { get; set; }

        /// <summary>
        /// Alterar ordem de compra já autorizada.
        /// </summary>
        [Column(Name = "X_ALTERA_ORDEM_COMPRA_AUTORIZADA")]
        public bool BoolAlteraOrdemCompraAutorizada { get; set; }

        /// <summary>
        /// Permitir nota fiscal de compra sem ordem de compra.
        /// </summary>
        [Column(Name = "X_PERMITE_NF_COMPRA_SEM_ORDEM_COMPRA")]
        public bool BoolPermiteNfCompraSemOrdemCompra { get; set; }

        /// <summary>
        /// Importar apenas as ordens de compras lançadas pelo usuario.
        /// </summary>
        [Column(Name = "X_IMPORTA_ORDEM_COMPRA_SOMENTE_USUARIO_LANCOU")]
        public bool BoolImportaOrdemCompraSomenteUsuarioLancou { get; set; }

        /// <summary>
        /// Excluir custos desdobrados ao cancelar nota fiscal de entrada.
        /// </summary>
        [Column(Name = "X_EXCLUIR_CUSTOS_DESDOBRADOS_AO_CANCELAR_NF")]
        public bool BoolExcluirCustosDesdobradosAoCancelarNf { get; set; }

        /// <summary>
        /// Excluir lançamento contábil ao cancelar nota fiscal de entrada.
        /// </summary>
        [Column(Name = "X_EXCLUIR_LANCAMENTO_CTB_AO_CANCELAR_NF")]
        public bool BoolExcluirLancamentoCtbAoCancelarNf { get; set; }

        /// <summary>
        /// Detalhar parcelas da nota fiscal de entrada automaticamente.
        /// </summary>
        [Column(Name = "X_DETALHAR_PARCELAS_AUTOMATICAMENTE")]
        public bool BoolDetalharParcelasAutomaticamente { get; set; }

        /// <summary>
        /// Detalhar custos da nota fiscal de entrada automaticamente.
        /// </summary>
        [Column(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE")]
        public bool BoolDetalharCustosAutomaticamente { get; set; }

        /// <summary>
        /// Detalhar imposto retido da nota fiscal de entrada automaticamente.
        /// </summary>
        [Column(Name = "X_DETALHAR_IMPOSTO_RETIDO_AUTOMATICAMENTE")]
        public bool BoolDetalharImpostoRetidoAutomaticamente { get; set; }

        /// <summary>
        /// Desdobrar custos de itens que foram inseridos na nota fiscal de entrada.
        /// </summary>
        [Column(Name = "X_DESDOBRAR_CUSTO_ITEM_NF_ENTRADA")]
        public bool BoolDesdobrarCustoItemNfEntrada { get; set; }

        /// <summary>
        /// Finalizar entrada do itens enviados do ERP X origem.
        /// </summary>
        [Column(Name = "X_FINALIZA_ENTRADA_POR_TRANSFERENCIA_AUTOMATICA")]
        public bool BoolFinalizaEntradaPorTransferenciaAutomatica { get; set; }

        /// <summary>
        /// Validar estoque ao incluir uma solicitação de compra.
        /// </summary>
        [Column(Name = "X_VALIDA_ESTOQUE_SOLICITACAO")]
        public bool BoolValidaEstoqueSolicitacao { get; set; }

        /// <summary>
        /// Exibir consulta de estoque ao incluir uma solicitação de compra.
        /// </summary>
        [Column(Name = "X_EXIBIR_CONSULTA_ESTOQUE")]
        public bool BoolExibirConsultaEstoque { get; set; }

        /// <summary>
        /// Gravar itens das pesquisas na tabela de itens.
        /// </summary>
        [Column(Name = "X_GRAVAR_ITENS_PESQUISA")]
        public bool BoolGravarItensPesquisa { get; set; }

        /// <summary>
        /// Validar saldo quantidade importação nota fiscal de entrada parcial.
        /// </summary>
        [Column(Name = "X_VALIDAR_SALDO_IMPORTACAO_NF_ENTRADA_PARCIAL")]
        public bool BoolValidarSaldoImportacaoNfEntradaParcial { get; set; }

        /// <summary>
        /// Validar saldo quantidade importação ordem de compra parcial.
        /// </summary>
        [Column(Name = "X_VALIDAR_SALDO_IMPORTACAO_ORDEM_COMPRA_PARCIAL")]
        public bool BoolValidarSaldoImportacaoOrdemCompraParcial { get; set; }

        /// <summary>
        /// When true, pending purchase orders from every branch are shown instead of only the
        /// current branch's. The column is a non-nullable bool, so a NULL in the database fails
        /// when the row is loaded.
        /// </summary>
        [Column(Name = "X_EXIBIR_ORDEM_COMPRA_PENDENTE_TODAS_FILIAIS")]
        public bool BoolExibirOrdemCompraPendenteTodasFiliais { get; set; }

        /// <summary>
        /// Tipo atendimento da nota de compra.
        /// </summary>
        [Column(Name = "CD_TIPO_ATENDIMENTO")]
        public int? CodigoTipoAtendimento { get; set; }

        /// <summary>
        /// Status da situação.
        /// </summary>
        [Column(Name = "CD_STATUS_SITUACAO")]
        public int? CodigoStatusSituacao { get; set; }

        /// <summary>
        /// Numero de ordenação item nota fiscal compra.
        /// </summary>
        [Column(Name = "NR_ORDENACAO_ITEM_NF_COMPRA")]
        public int NumeroOrdenacaoItemNfCompra { get; set; }

        /// <summary>
        /// Código de barras em xml de NF-e.
        /// </summary>
        [Column(Name = "X_IMPORTAR_CODIGO_BARRAS_XML_NFE")]
        public bool BoolImportarCodigoBarrasXmlNfe { get; set; }

        /// <summary>
        /// Flag mapped to X_NOME_PADRAO_TRANSPORTADOR. Like the other non-nullable bool columns
        /// here, it needs a non-NULL value in every row.
        /// </summary>
        [Column(Name = "X_NOME_PADRAO_TRANSPORTADOR")]
        public bool BoolNomePadraoTransportador { get; set; }

        /// <summary>
        /// When true, e-mail is recorded for multiple quotes, as the column name
        /// X_GRAVAR_EMAIL_COTACAO_MULTIPLA states.
        /// </summary>
        [Column(Name = "X_GRAVAR_EMAIL_COTACAO_MULTIPLA")]
        public bool BoolGravarEmailCotacaoMultipla { get; set; }

        /// <summary>
        /// Controls whether consumption-use products are listed in transfer requests.
        /// </summary>
        [Column(Name = "X_EXIBIR_PRODUTO_USO_CONSUMO_SOLICITACAO_TRANSFERENCIA")]
        public bool BoolExibirProdutoUsoConsumoSolicitacaoTransferencia { get; set; }

        /// <summary>
        /// When true, a cost center must be given on each purchase-order item.
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_INFORMAR_CENTRO_CUSTO_ITEM_ORDEM_COMPRA")]
        public bool BoolObrigatorioInformarCentroCustoItemOrdemCompra { get; set; }

        /// <summary>
        /// Prints the current entry when an entry is finalized.
        /// </summary>
        [Column(Name = "X_IMPRIMIR_LANCAMENTO_ATUAL_FINALIZAR_LANCAMENTO")]
        public bool BoolImprimirLancamentoAtualFinalizarLancamento { get; set; }

        /// <summary>
        /// Checks the invoice quantity against the quantity of the imported purchase order.
        /// </summary>
        [Column(Name = "X_VERIFICAR_QTDE_NF_ORDEM_COMPRA_IMPORTADA")]
        public bool BoolVerificarQtdeNfOrdemCompraImportada { get; set; }

        /// <summary>
        /// Generates an advance when an invoice is returned.
        /// </summary>
        [Column(Name = "X_GERAR_ADIANTAMENTO_DEVOLUCAO_NF")]
        public bool BoolGerarAdiantamentoDevolucaoNf { get; set; }

        /// <summary>
        /// Bool DescontarRetidoConformeConfiguracaoFormaPagamento.
        /// </summary>
        [Column(Name = "X_DESCONTAR_RETIDOS_CONFORME_CONFIGURACAO_FORMA_PAGAMENTO")]
        public bool DescontarRetidoConformeConfiguracaoFormaPagamento { get; set; }

        /// <summary>
        /// Validates the tax grid when a purchase order is imported.
        /// </summary>
        [Column(Name = "X_VALIDAR_GRADE_TRIBUTARIA_IMPORTACAO_ORDEM_COMPRA")]
        public bool BoolValidarGradeTributariaImportacaoOrdemCompra { get; set; }

        /// <summary>
        /// Enviar ordem de compra para fornecedor antes do envio de autorização.
        /// </summary>
        [Column(Name = "X_GERAR_ORDEM_COMPRA_COTACAO_SEM_AUTORIZACAO")]
        public bool BoolGerarOrdemCompraCotacaoSemAutorizacao { get; set; }

        /// <summary>
        /// Gerar qualificação fornecedor automaticamente de acordo com atraso na entrega através da importação de nota fiscal de entrada.
        /// </summary>
        [Column(Name = "X_GERAR_QUALIFICACAO_FORNECEDOR_AUTOMATICAMENTE_IMPORTACAO_OC")]
        public bool BoolGerarQualificacaoFornecedorAutomaticamenteImportacaoOc { get; set; }

        /// <summary>
        /// Numero nota qualificacão ordem de compra atrasada.
        /// </summary>
        [Column(Name = "NR_NOTA_QUALIFICACAO_OC_ATRASADA")]
        public int NumeroNotaQualificacaoOcAtrasada { get; set; }

        /// <summary>
        /// Numero nota qualificação ordem de compra dentro do prazo.
        /// </summary>
        [Column(Name = "NR_NOTA_QUALIFICACAO_OC_DENTRO_PRAZO")]
        public int NumeroNotaQualificacaoOcDentroPrazo { get; set; }

        /// <summary>
        /// Gerar conferência da nota fiscal de entrada ao importar arquivo do tipo XML.
        /// </summary>
        [Column(Name = "X_GERAR_CONFERENCIA_NF_ENTRADA_IMPORTAR_XML")]
        public bool BoolGerarConferenciaNfEntradaImportarXml { get; set; }

        /// <summary>
        /// Validar quantidade ao importar xml na ordem de compra. 
        /// </summary>
        /// <CAMPO>
        /// X_VALIDAR_QUANTIDADE_IMPORTAR_XML_ORDEM_COMPRA
        /// </CAMPO>
        [Column(Name = "X_VALIDAR_QUANTIDADE_IMPORTAR_XML_ORDEM_COMPRA")]
        public bool ValidarQuantidadeImportarXmlOrdemCompra { get; set; }

        /// <summary>
        /// Detalhar desdobramento de custos dos itens da nota fiscal de entrada.
        /// </summary>
        /// <CAMPO>
        /// X_DETALHAR_DESDOBRAMENTO_CUSTOS_ITENS_NOTA_COMPRA
        /// </CAMPO>
        [Column(Name = "X_DETALHAR_DESDOBRAMENTO_CUSTOS_ITENS_NOTA_COMPRA")]
        public bool BoolDetalharDesdobramentoCustosItensNotaCompra { get; set; }

        /// <summary>
        /// Detalhar custos da ordem de compra automaticamente.
        /// </summary>
        [Column(Name = "X_DETALHAR_CUSTOS_AUTOMATICAMENTE_ORDEM_COMPRA")]
        public bool BoolDetalharCustosAutomaticamenteOrdemCompra { get; set; }

        /// <summary>
        /// Detalhar custos de abrir itens da ordem de compra automaticamente.
        /// </summary>
        [Column(Name = "X_DETALHAR_ABRIR_CUSTOS_AUTOMATICAMENTE_ITENS_ORDEM_COMPRA")]
        public bool BoolDetalharAbrirCustosAutomaticamenteItensOrdemCompra { get; set; }

        /// <summary>
        /// Deduzir estoque atual da rotina de sugestão de compra.
        /// </summary>
        [Column(Name = "X_DEDUZIR_ESTOQUE_ATUAL_SUGESTAO_COMPRA")]
        public bool BoolDeduzirEstoqueAtualSugestaoCompra { get; set; }

        /// <summary>
        /// Calculates installments from the delivery date instead of the default base.
        /// </summary>
        [Column(Name = "X_CALCULAR_PARCELAS_DE_ACORDO_COM_DT_ENTREGA")]
        public bool BoolCalcularParcelasDeAcordoComDataEntrega { get; set; }

        /// <summary>
        /// Allows a quote to be imported partially.
        /// </summary>
        [Column(Name = "X_IMPORTAR_COTACAO_PARCIAL")]
        public bool BoolImportarCotacaoParcial { get; set; }

        /// <summary>
        /// Suggests the supplier's purchase value.
        /// </summary>
        [Column(Name = "X_SUGERIR_VALOR_COMPRA_FORNECEDOR")]
        public bool BoolSugerirValorCompraFornecedor { get; set; }

        /// <summary>
        /// Obrigatorio fornecedor destino no spedfiscal e sintegra.
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_FORNECEDOR_DESTINO_SPED_SINTEGRA")]
        public bool BoolObrigatorioFornecedorDestinoSpedSintegra { get; set; }

        /// <summary>
        /// Checks the unit price of the purchase order when XML is imported.
        /// </summary>
        [Column(Name = "X_VALIDA_VALOR_UNITARIO_ORDEM_COMPRA_IMPORTAR_XML")]
        public bool BoolValidaValorUnitarioOrdemCompraImportarXml { get; set; }

        /// <summary>
        /// Pesquisar produto pelo codigo de barras da nota fiscal de xml pelo codigo de barras do material ou pelo codigo de barras
        /// do fornecedor material "17/11/2023".
        /// </summary>
        [Column(Name = "X_PESQUISA_PRODUTO_CODIGO_BARRAS_XML")]
        public bool BoolPesquisaProdutoCodigoBarrasXml { get; set; }

        /// <summary>
        /// Finalizar cte importado.
        /// </summary>
        [Column(Name = "X_FINALIZA_CTE_IMPORTADO")]
        public bool BoolFinalizaCteImportado { get; set; }

        /// <summary>
        /// Obriga informar conta contábil na nota fiscal de entrada.
        /// </summary>
        [Column(Name = "X_OBRIGA_CONTA_CONTABIL")]
        public bool BoolObrigaContaContabil { get; set; }

        /// <summary>
        /// Permite importar XML diferente da filial do lançamento de entrada
        /// </summary>
        [Column(Name = "X_PERMITE_IMPORTAR_XML_DIFERENTE_FILIAL")]
        public bool BoolPermiteImportarXmlDiferenteFilial { get; set; }

        /// <summary>
        /// Copiar desdobramento do custo da OC correspondente ao item para o item da NF-e.
        /// Sub-ação em "Importar XML de pedido de compra"
        /// </summary>
        [Column(Name = "X_COPIAR_DESDOBRAMENTO_CUSTO_ORDEM_COMPRA")]
        public bool BoolCopiarDesdobramentoCustoOrdemCompra { get; set; }

        /// <summary>
        /// Numero custo sugestao compra
        /// </summary>
        /// <CAMPO>
        /// NR_CUSTO_SUGESTAO_COMPRA
        /// </CAMPO>
        [Column(Name = "NR_CUSTO_SUGESTAO_COMPRA")]
        public int NumeroCustoSugestaoCompra { get; set; }

        /// <summary>
        /// Descrição da regra de verificação.
        /// </summary>
        /// <CAMPO>
        /// DS_REGRA
        /// </CAMPO>
        [Column(Name = "DS_REGRA")]
        public string DescricaoRegra { get; set; }

        /// <summary>
        /// Checks the supplier of the purchase order. The property name keeps the "Bool" prefix,
        /// but the next few properties drop it. Use the names exactly as they stand.
        /// </summary>
        [Column(Name = "X_VERIFICAR_FORNECEDOR_ORDEM_COMPRA")]
        public bool BoolVerificarFornecedorOrdemCompra { get; set; }

        /// <summary>
        /// The property name is spelled differently from the column name. Queries must use the
        /// property name; the mapping uses the column name.
        /// </summary>
        [Column(Name = "X_GERAR_OBSERVACOES_AUTOMATICAS_SOLICITACAO_COMPRA")]
        public bool GerarObsercacoesAutomaticasSolicitacaCompra { get; set; }

        /// <summary>
        /// Same spelling difference as the property above. Keep both names as they are.
        /// </summary>
        [Column(Name = "X_GERAR_OBSERVACOES_AUTOMATICAS_COTACAO_COMPRA")]
        public bool GerarObsercacoesAutomaticasCotacaoCompra { get; set; }

        /// <summary>
        /// Allows items to be imported from a CSV file.
        /// </summary>
        [Column(Name = "X_IMPORTAR_ITENS_CSV")]
        public bool ImportarItensArquivoCsv { get; set; }

        /// <summary>
        /// Flag mapped to X_VALOR_UNITARIO_ZERADO.
        /// </summary>
        [Column(Name = "X_VALOR_UNITARIO_ZERADO")]
        public bool ValorUnitarioZerado { get; set; }

        /// <summary>
        /// Ignores the financial data in the XML when importing.
        /// </summary>
        [Column(Name = "X_DESCONSIDERAR_FINANCEIRO_XML_IMPORTACAO")]
        public bool DesconsiderarFinanceiroXmlImportacao { get; set; }

        /// <summary>
        /// Imports XML tied to the branch.
        /// </summary>
        [Column(Name = "X_IMPORTAR_XML_VINCULADO_FILIAL")]
        public bool ImportarXmlVinculadoFilial { get; set; }
    }
}
