/*
 * Maps each row of SEL_CONFIGURACOES_PEDIDOS to one settings object through LINQ to SQL
 * attributes, one property per column. Columns are matched by the Name in each ColumnAttribute,
 * not by the property name, so several properties are spelled differently from their columns and
 * renaming a property leaves the mapping intact. CD_ columns map to integer codes, often paired
 * with a DS_ text column, and X_ columns map to bool flags. VL_ and PR_ columns map to decimal. No
 * member is marked as primary key, so a DataContext can query these rows but cannot insert, update
 * or delete them through this class.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Configuracoes
{
    /// <summary>
    /// Every query on this class targets this Name; changing it retargets them all, while property
    /// names play no part in the lookup.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "SEL_CONFIGURACOES_PEDIDOS")]
    public class ConfiguracaoPedidos
    {
        /// <summary>
        /// Has no IsPrimaryKey, so LINQ to SQL cannot identify or track rows by this code.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONFIGURACAO")]
        public int CdConfiguracao { get; set; }

        /// <summary>
        /// Non-nullable int. A NULL in CD_EMPRESA, CD_FILIAL, CD_CARTEIRA, CD_FORMA_PAGAMENTO or
        /// CD_FRETE makes materialization throw, since LINQ to SQL cannot assign null to a value
        /// type.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int CdEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_FILIAL")]
        public int CdFilial { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CARTEIRA")]
        public int CdCarteira { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_FORMA_PAGAMENTO")]
        public int CdFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_FRETE")]
        public int CdFrete { get; set; }

        /// <summary>
        /// int? lets a row without a CD_MOEDA load with null here. The same holds for the series,
        /// CD_ALMOXARIFADO_PADRAO and CD_TIPO_PEDIDO_PADRAO codes further down.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_MOEDA")]
        public int? CdMoeda { get; set; }

        /// <summary>
        /// The two user codes match the two login texts below by suffix: the plain pair and the
        /// pair ending in At.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int CdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int CdUsuarioAt { get; set; }

        /// <summary>
        /// Both dates are non-nullable DateTime, so every row read must hold a value in both
        /// columns or loading throws.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime DtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime DtAtualizacao { get; set; }

        /// <summary>
        /// DS_ text columns map to string, so a NULL loads as null without error, unlike the int
        /// codes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_EMPRESA")]
        public string DsEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_FILIAL")]
        public string DsFilial { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_CARTEIRA")]
        public string DsCarteira { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_FORMA_PAGAMENTO")]
        public string DsFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_FRETE")]
        public string DsFrete { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_MOEDA")]
        public string DsMoeda { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_LOGIN")]
        public string DsLogin { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_LOGINAT")]
        public string DsLoginAt { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_TELA_PEDIDO_PENDENTE_ABRIR")]
        public int NrTelaPedidoPendenteAbrir { get; set; }

        /// <summary>
        /// VL_MAXIMO_DESCONTO and PR_MAXIMO_DESCONTO are separate decimal columns. The percentage
        /// column's property is PrMaximaDesconto, so search by column name when tracing it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "VL_MAXIMO_DESCONTO")]
        public decimal VlMaximoDesconto { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "PR_MAXIMO_DESCONTO")]
        public decimal PrMaximaDesconto { get; set; }

        /// <summary>
        /// An int column, unlike the X_ columns around it, so it carries a number rather than a
        /// flag.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_METODO_Vl_UNITARIO_FATURAMENTO")]
        public int NrMetodoVlUnitarioFaturamento { get; set; }

        /// <summary>
        /// X_ columns map to non-nullable bool, so a NULL in any of them makes loading the row
        /// throw rather than defaulting to false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_USA_RESTRICAO")]
        public bool XUsaRestricao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_RESTRICAO_PR_DESCONTO_ITEM_FORMA_PAGAMENTO")]
        public bool XRestricaoPrDescontoItemFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBS_CARTEIRA_NF")]
        public bool XObsCarteiraNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBS_FORMA_PAGAMENTO_NF")]
        public bool XObsFormaPagamentoNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBS_VENDEDOR_NF")]
        public bool XObsVendedorNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CALCULA_DESCONTO")]
        public bool XCalculaDesconto { get; set; }

        /// <summary>
        /// Each X_ flag is mapped independently; nothing in this class enforces combinations
        /// between them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ENVIAR_EMAIL")]
        public bool XEnviarEmail { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_VALIDA_ESTOQUE")]
        public bool XValidaEstoque { get; set; }

        /// <summary>
        /// The property spelling differs from the column name. The mapping follows the Name, so
        /// keep that when renaming.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_ITENS_ORDEM_ALFABETICA")]
        public bool XGeraItensOrdemAfalbetica { get; set; }

        /// <summary>
        /// Both default series codes are int?. Each DS_SERIE_PADRAO_ text is a separate column, not
        /// derived from its code here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_SERIE_PADRAO_NF")]
        public int? CdSeriePadraoNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_SERIE_PADRAO_NFS")]
        public int? CdSeriePadraoNfS { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_SERIE_PADRAO_NF")]
        public string DsSeriePadraoNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_SERIE_PADRAO_NFS")]
        public string DsSeriePadraoNfS { get; set; }

        /// <summary>
        /// A plain int count column, so a NULL fails to load like the other non-nullable members.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_REGISTROS_HISTORICO_ULTIMAS_VENDAS_PEDIDOS")]
        public int NrRegistrosHistoricoUltimasVendasPedidos { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_ITENS_PESQUISA")]
        public bool XExibirItensPesquisa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_DADOS_ESTOQUE")]
        public bool XExibirDadosEstoque { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_FINALIZA_ORDEM_PRODUCAO_GERADA")]
        public bool XFinalizaOrdemProducaoGerada { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATUALIZA_Vl_VENDA_ALTERA_FORMA_PAGAMENTO")]
        public bool XAtualizaVlVendaAlteraFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_AGRUPAR_PRODUTOS_IMPORTACAO")]
        public bool XAgruparProdutosImportacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXPORTAR_OBS_ORDEM_PRODUCAO")]
        public bool XExportarObsOrdemProducao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_PERMITIR_SERVICO_Vl_ZERO")]
        public bool XPermitirServicoVlZero { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_PERMITIR_ITEM_Vl_ZERO")]
        public bool XPermitirItemVlZero { get; set; }

        /// <summary>
        /// A text column among the flags; it maps to string and may load as null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_TIPO_ITEM_ORDEM_PRODUTO")]
        public string DsTipoItemOrdemProduto { get; set; }

        /// <summary>
        /// Mixed-case parts of column names such as this one go to the database exactly as written
        /// in Name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_Obs_OBRIGATORIA_WEB")]
        public bool XObsObrigatoriaWeb { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_USA_CUSTO_MEDIO_IMPORTAR_OUTRAS_NF")]
        public bool XUsaCustoMedioImportarOutrasNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_INFORMA_Vl_UNITARIO_FRETE_PEDIDO_WEB")]
        public bool XInformaVlUnitarioFretePedidoWeb { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_USA_MODELO_PEDIDO_WEB")]
        public bool XUsaModeloPedidoWeb { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_USA_COMANDO_PEDIDO_WEB")]
        public bool XUsaComandoPedidoWeb { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_BLOQUEAR_TELA_AUTORIZACAO_PENDENTE")]
        public bool XBloquearTelaAutorizacaoPendente { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATUALIZA_Vl_VENDA_ALTERA_CARTEIRA")]
        public bool XAtualizaVlVendaAlteraCarteira { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_PARCELAS_DT_ENTREGA")]
        public bool XGeraParcelasDtEntrega { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_PEDIDOS_STATUS_PERDIDO_IMPORTACAO")]
        public bool XExibirPedidosStatusPerdidoImportacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_VALIDAR_SALDO_IMPORTACAO_PARCIAL")]
        public bool XValidarSaldoImportacaoParcial { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_VALIDA_ESTOQUE_QUANTIDADE_PEDIDO_ANTERIOR")]
        public bool XValidaEstoqueQuantidadePedidoAnterior { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXPORTAR_PARCELAS_NF")]
        public bool XExportarParcelasNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXPORTAR_Cd_PEDIDO_OBS_NF")]
        public bool XExportarCdPedidoObsNf { get; set; }

        /// <summary>
        /// This property drops the X prefix its column has. The Name still binds it to
        /// X_ATUALIZA_VEICULO_MONTAGEM_CARGA.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATUALIZA_VEICULO_MONTAGEM_CARGA")]
        public bool AtualizaVeiculoMontagemCarga { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ADICIONAR_EMAIL_ENTIDADE_OBS_NF")]
        public bool XAdicionaEmailEntidadeObsNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_CONSULTA_ESTOQUE_LOTES")]
        public bool XExibirConsultaEstoqueLotes { get; set; }

        /// <summary>
        /// The column uses VALIDAR, while the property uses XValida; the Name alone does the
        /// binding.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_VALIDAR_VENDAS_APRAZO")]
        public bool XValidaVendasAPrazo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXPORTAR_OBS_ITEM")]
        public bool XExportarObsItem { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_PERMITIR_FATURAR_PEDIDO_OP_PENDENTE")]
        public bool XPermitirFaturarPedidoOpPendente { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ZERAR_DESCONTO_ALTERAR_FORMA_PAGAMENTO")]
        public bool XZerarDescontoAlterarFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATUALIZA_TRANSPORTADOR_MONTAGEM_CARGA")]
        public bool XAtualizaTransportadorMontagemCarga { get; set; }

        /// <summary>
        /// A nullable code paired with the DS_ALMOXARIFADO_PADRAO text. Null means the row has no
        /// value in that column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? CdAlmoxarifadoPadrao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_ALMOXARIFADO_PADRAO")]
        public string DsAlmoxarifadoPadrao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_FATURAMENTO_RAPIDO")]
        public bool XFaturamentoRapido { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATUALIZA_REGRA_OBS_GERAR_NF")]
        public bool XAtualizaRegraObsGerarNf { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_OUTRAS_NF_FATURAMENTO_AGRUPADO")]
        public bool XExibirOutrasNfFaturamentoAgrupado { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GRAVAR_OBS_ITEM_ORDEM_PRODUCAO")]
        public bool XGravarObsItemOrdemProducao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_SALDO_INTEGRAL")]
        public bool XGerarSaldoIntegral { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBRIGATORIO_INFORMAR_TIPO_PEDIDO")]
        public bool XObrigatorioInformarTipoPedido { get; set; }

        /// <summary>
        /// Same nullable code and text pairing as CdAlmoxarifadoPadrao.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_TIPO_PEDIDO_PADRAO")]
        public int? CdTipoPedidoPadrao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_TIPO_PEDIDO_PADRAO")]
        public string DsTipoPedidoPadrao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO")]
        public bool XValidarMelhorDiaFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBRIGATORIO_INFORMAR_NUMERO_ORDEM_ENTREGA")]
        public bool XObrigatorioInformarNumeroOrdemEntrega { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_PARCELAS_IMPRESSAO")]
        public bool XGerarParcelasImpressao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_Obs_REGRA_AUTOMATICO")]
        public bool XGerarObsRegraAutomatico { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_REQUISICAO_IMPORTAR_COTEPE")]
        public bool XGerarRequisicaoImportarCotepe { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBRIGATORIO_INFORMAR_Dt_ENTREGA_ITENS")]
        public bool XObrigatorioInformarDtEntregaItens { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_OBRIGATORIO_INFORMAR_TRANSPORTADOR")]
        public bool XObrigatorioInformarTransportador { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_SOLICITA_BLOQUEIO_PENDENCIA_FINANCEIRA")]
        public bool XSolicitaBloqueioPendenciaFinanceira { get; set; }

        /// <summary>
        /// The column says EXIBE, while the property says XExibir; binding follows the column Name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBE_ESTOQUE_ALMOXARIFADO_PEDIDO_RAPIDO")]
        public bool XExibirEstoqueAlmoxarifadoPedidoRapido { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_EXIBIR_ADIANTAMENTO_CLIENTE")]
        public bool XExibirAdiantamentoCliente { get; set; }

        /// <summary>
        /// This flag and the two DS_ text columns after it are loaded independently. The texts may
        /// be null whether or not the flag is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_UTILIZA_INTEGRACAO_EZ")]
        public bool XUtilizaIntegracaoEz { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_USUARIO_EZ")]
        public string DsUsuarioEz { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_SENHA_EZ")]
        public string DsSenhaEz { get; set; }

        /// <summary>
        /// The last mapped column is a non-nullable decimal, so a NULL here also makes the row fail
        /// to load.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "PR_DESCONTO_SUGERIDO")]
        public decimal PrDescontoSugerido { get; set; }
    }
}
