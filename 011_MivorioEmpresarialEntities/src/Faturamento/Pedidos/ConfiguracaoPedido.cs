namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using Mivorio.Empresarial.Entities.Ecommerce;

    /// <summary>
    /// Define CONFIGURACOES_PEDIDOS
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_PEDIDOS")]
    public class ConfiguracaoPedido : IConfiguracaoEntrega, IConfiguracao, IConfiguracaoFaturamento
    {
        #region Propriedades

        /// <summary>
        /// Obtém ou define o valor da propriedade Codigo
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoAlmoxarifadoPadrao
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int CodigoAlmoxarifadoPadrao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoCarteira
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoEntidadeIntermediadora
        /// </summary>
        [Column(Name = "CD_ENTIDADE_INTERMEDIADORA")]
        public int? CodigoEntidadeIntermediadora { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoEmpresa
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoFilial
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoFormaPagamento
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoFrete
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade Codigomoeda
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int CodigoMoeda { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoSeriePadraoNf
        /// </summary>
        [Column(Name = "CD_SERIE_PADRAO_NF")]
        public int CodigoSeriePadraoNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoSeriePadraoNfs
        /// </summary>
        [Column(Name = "CD_SERIE_PADRAO_NFS")]
        public int CodigoSeriePadraoNfs { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoTipoPedidoPadrao
        /// </summary>
        [Column(Name = "CD_TIPO_PEDIDO_PADRAO")]
        public int CodigoTipoPedidoPadrao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoUsuario
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CodigoUsuarioAt
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ChaveApi
        /// </summary>
        [Column(Name = "DS_CHAVE_API")]
        public string ChaveApi { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ChaveAplicacao
        /// </summary>
        [Column(Name = "DS_CHAVE_APLICACAO")]
        public string ChaveAplicacao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ChaveApiNota
        /// </summary>
        [Column(Name = "DS_CHAVE_API_NOTA")]
        public string ChaveApiNota { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade IntervalorIntegracao
        /// </summary>
        [Column(Name = "NR_INTERVALO_INTEGRACAO")]
        public IntervaloIntegracao IntervalorIntegracao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade TipoItemOrdemProduto
        /// </summary>
        [Column(Name = "DS_TIPO_ITEM_ORDEM_PRODUTO")]
        public string TipoItemOrdemProduto { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataAtualizacao
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataCadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade MetodoValorUnitarioFaturamento
        /// </summary>
        [Column(Name = "NR_METODO_VALOR_UNITARIO_FATURAMENTO")]
        public int MetodoValorUnitarioFaturamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade RegistrosHistoricoUltimasVendasPedidos
        /// </summary>
        [Column(Name = "NR_REGISTROS_HISTORICO_ULTIMAS_VENDAS_PEDIDOS")]
        public int RegistrosHistoricoUltimasVendasPedidos { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade TelaPedidoPendenteAbrir
        /// </summary>
        [Column(Name = "NR_TELA_PEDIDO_PENDENTE_ABRIR")]
        public int TelaPedidoPendenteAbrir { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AdicionarEmailEntidadeObservacaoNf
        /// </summary>
        [Column(Name = "X_ADICIONAR_EMAIL_ENTIDADE_OBS_NF")]
        public bool AdicionarEmailEntidadeObservacaoNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AgruparProdutosImportacao
        /// </summary>
        [Column(Name = "X_AGRUPAR_PRODUTOS_IMPORTACAO")]
        public bool AgruparProdutosImportacao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AtualizaRegraObservacaoGerarNf
        /// </summary>
        [Column(Name = "X_ATUALIZA_REGRA_OBS_GERAR_NF")]
        public bool AtualizaRegraObservacaoGerarNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AtualizaTransportadorMontagemCarga
        /// </summary>
        [Column(Name = "X_ATUALIZA_TRANSPORTADOR_MONTAGEM_CARGA")]
        public bool AtualizaTransportadorMontagemCarga { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AtualizaValorVendaAlteraCarteira
        /// </summary>
        [Column(Name = "X_ATUALIZA_VALOR_VENDA_ALTERA_CARTEIRA")]
        public bool AtualizaValorVendaAlteraCarteira { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AtualizaValorVendaAlteraFormaPagamento
        /// </summary>
        [Column(Name = "X_ATUALIZA_VALOR_VENDA_ALTERA_FORMA_PAGAMENTO")]
        public bool AtualizaValorVendaAlteraFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade AtualizaVeiculoMontagemCarga
        /// </summary>
        [Column(Name = "X_ATUALIZA_VEICULO_MONTAGEM_CARGA")]
        public bool AtualizaVeiculoMontagemCarga { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade BloquearTelaAutorizacaoPendente
        /// </summary>
        [Column(Name = "X_BLOQUEAR_TELA_AUTORIZACAO_PENDENTE")]
        public bool BloquearTelaAutorizacaoPendente { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade CalculaDesconto
        /// </summary>
        [Column(Name = "X_CALCULA_DESCONTO")]
        public bool CalculaDesconto { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExportarParcelasnf
        /// </summary>
        [Column(Name = "X_EXPORTAR_PARCELAS_NF")]
        public bool ExportarParcelasnf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade EnviarEmail
        /// </summary>
        [Column(Name = "X_ENVIAR_EMAIL")]
        public bool EnviarEmail { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibeEstoqueAlmoxarifadoPedidoRapido
        /// </summary>
        [Column(Name = "X_EXIBE_ESTOQUE_ALMOXARIFADO_PEDIDO_RAPIDO")]
        public bool ExibeEstoqueAlmoxarifadoPedidoRapido { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirAdiantamentoCliente
        /// </summary>
        [Column(Name = "X_EXIBIR_ADIANTAMENTO_CLIENTE")]
        public bool ExibirAdiantamentoCliente { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirConsultaEstoqueLotes
        /// </summary>
        [Column(Name = "X_EXIBIR_CONSULTA_ESTOQUE_LOTES")]
        public bool ExibirConsultaEstoqueLotes { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirDadosEstoque
        /// </summary>
        [Column(Name = "X_EXIBIR_DADOS_ESTOQUE")]
        public bool ExibirDadosEstoque { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirItensPesquisa
        /// </summary>
        [Column(Name = "X_EXIBIR_ITENS_PESQUISA")]
        public bool ExibirItensPesquisa { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirPedidosStatusPerdidoImportacao
        /// </summary>
        [Column(Name = "X_EXIBIR_PEDIDOS_STATUS_PERDIDO_IMPORTACAO")]
        public bool ExibirPedidosStatusPerdidoImportacao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExportarCodigoPedidoObservacaoNf
        /// </summary>
        [Column(Name = "X_EXPORTAR_CODIGO_PEDIDO_OBS_NF")]
        public bool ExportarCodigoPedidoObservacaoNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExportarObservacaoItem
        /// </summary>
        [Column(Name = "X_EXPORTAR_OBS_ITEM")]
        public bool ExportarObservacaoItem { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExportarObservacaoOrdemProducao
        /// </summary>
        [Column(Name = "X_EXPORTAR_OBS_ORDEM_PRODUCAO")]
        public bool ExportarObservacaoOrdemProducao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade FaturamentoRapido
        /// </summary>
        [Column(Name = "X_FATURAMENTO_RAPIDO")]
        public bool FaturamentoRapido { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ExibirOutraNfFaturamentoAgrupado
        /// </summary>
        [Column(Name = "X_EXIBIR_OUTRAS_NF_FATURAMENTO_AGRUPADO")]
        public bool ExibirOutraNfFaturamentoAgrupado { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade FinalizaOrdemProducaoGerada
        /// </summary>
        [Column(Name = "X_FINALIZA_ORDEM_PRODUCAO_GERADA")]
        public bool FinalizaOrdemProducaoGerada { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarItensOrdemAlfabetica
        /// </summary>
        [Column(Name = "X_GERAR_ITENS_ORDEM_ALFABETICA")]
        public bool GerarItensOrdemAlfabetica { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarObservacaoRegraAutomatico
        /// </summary>
        [Column(Name = "X_GERAR_OBSERVACAO_REGRA_AUTOMATICO")]
        public bool GerarObservacaoRegraAutomatico { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarParcelasDataEntrega
        /// </summary>
        [Column(Name = "X_GERAR_PARCELAS_DT_ENTREGA")]
        public bool GerarParcelasDataEntrega { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarParcelasImpressao
        /// </summary>
        [Column(Name = "X_GERAR_PARCELAS_IMPRESSAO")]
        public bool GerarParcelasImpressao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarRequisicaoImportarCotepe
        /// </summary>
        [Column(Name = "X_GERAR_REQUISICAO_IMPORTAR_COTEPE")]
        public bool GerarRequisicaoImportarCotepe { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GerarSaldoIntegral
        /// </summary>
        [Column(Name = "X_GERAR_SALDO_INTEGRAL")]
        public bool GerarSaldoIntegral { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade GravarObservacaoItemOrdemProducao
        /// </summary>
        [Column(Name = "X_GRAVAR_OBS_ITEM_ORDEM_PRODUCAO")]
        public bool GravarObservacaoItemOrdemProducao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade InformaValorUnitarioFretePedidoWeb
        /// </summary>
        [Column(Name = "X_INFORMA_VALOR_UNITARIO_FRETE_PEDIDO_WEB")]
        public bool InformaValorUnitarioFretePedidoWeb { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObrigatorioInformarDataEntregaItens
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_INFORMAR_DATA_ENTREGA_ITENS")]
        public bool ObrigatorioInformarDataEntregaItens { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObrigatorioInformarNumeroOrdemEntrega
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_INFORMAR_NUMERO_ORDEM_ENTREGA")]
        public bool ObrigatorioInformarNumeroOrdemEntrega { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObrigatorioInformarTipoPedido
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_INFORMAR_TIPO_PEDIDO")]
        public bool ObrigatorioInformarTipoPedido { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObrigatorioInformarTransportador
        /// </summary>
        [Column(Name = "X_OBRIGATORIO_INFORMAR_TRANSPORTADOR")]
        public bool ObrigatorioInformarTransportador { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObsCarteiraNf
        /// </summary>
        [Column(Name = "X_OBS_CARTEIRA_NF")]
        public bool ObsCarteiraNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObservacaoFormaPagamentoNf
        /// </summary>
        [Column(Name = "X_OBS_FORMA_PAGAMENTO_NF")]
        public bool ObservacaoFormaPagamentoNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObservacaoVendedorNf
        /// </summary>
        [Column(Name = "X_OBS_VENDEDOR_NF")]
        public bool ObservacaoVendedorNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ObservacaoObrigatoriaWeb
        /// </summary>
        [Column(Name = "X_OBSERVACAO_OBRIGATORIA_WEB")]
        public bool ObservacaoObrigatoriaWeb { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade PermitirFaturarPedidoOpPendente
        /// </summary>
        [Column(Name = "X_PERMITIR_FATURAR_PEDIDO_OP_PENDENTE")]
        public bool PermitirFaturarPedidoOpPendente { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade PermitirItemValorZero
        /// </summary>
        [Column(Name = "X_PERMITIR_ITEM_VALOR_ZERO")]
        public bool PermitirItemValorZero { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade PermitirServicoValorZero
        /// </summary>
        [Column(Name = "X_PERMITIR_SERVICO_VALOR_ZERO")]
        public bool PermitirServicoValorZero { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade RestricaoPercentualDescontoItemFormaPagamento
        /// </summary>
        [Column(Name = "X_RESTRICAO_PR_DESCONTO_ITEM_FORMA_PAGAMENTO")]
        public bool RestricaoPercentualDescontoItemFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade SolicitaBloqueioPendenciaFinanceira
        /// </summary>
        [Column(Name = "X_SOLICITA_BLOQUEIO_PENDENCIA_FINANCEIRA")]
        public bool SolicitaBloqueioPendenciaFinanceira { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade UsaComandoPedidoWeb
        /// </summary>
        [Column(Name = "X_USA_COMANDO_PEDIDO_WEB")]
        public bool UsaComandoPedidoWeb { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade UsaCustoMedioImportarOutrasNf
        /// </summary>
        [Column(Name = "X_USA_CUSTO_MEDIO_IMPORTAR_OUTRAS_NF")]
        public bool UsaCustoMedioImportarOutrasNf { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade UsaModeloPedidoWeb
        /// </summary>
        [Column(Name = "X_USA_MODELO_PEDIDO_WEB")]
        public bool UsaModeloPedidoWeb { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade UsaRestricao
        /// </summary>
        [Column(Name = "X_USA_RESTRICAO")]
        public bool UsaRestricao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ValidaEstoque
        /// </summary>
        [Column(Name = "X_VALIDA_ESTOQUE")]
        public bool ValidaEstoque { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ValidaEstoqueQuantidadePedidoAnterior
        /// </summary>
        [Column(Name = "X_VALIDA_ESTOQUE_QUANTIDADE_PEDIDO_ANTERIOR")]
        public bool ValidaEstoqueQuantidadePedidoAnterior { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ValidarMelhorDiaFormaPagamento
        /// </summary>
        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO")]
        public bool ValidarMelhorDiaFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ValidarSaldoImportacaoParcial
        /// </summary>
        [Column(Name = "X_VALIDAR_SALDO_IMPORTACAO_PARCIAL")]
        public bool ValidarSaldoImportacaoParcial { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ValidarVendasAPrazo
        /// </summary>
        [Column(Name = "X_VALIDAR_VENDAS_APRAZO")]
        public bool ValidarVendasAPrazo { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade ZerarDescontoAlterarFormaPagamento
        /// </summary>
        [Column(Name = "X_ZERAR_DESCONTO_ALTERAR_FORMA_PAGAMENTO")]
        public bool ZerarDescontoAlterarFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataUltimaIntegracaoProdutoEcommerce
        /// </summary>
        [Column(Name = "DT_ULTIMA_INTEGRACAO_PRODUTO_ECOMMERCE")]
        public DateTime? DataUltimaIntegracaoProdutoEcommerce { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataUltimaIntegracaoEstoqueEcommerce
        /// </summary>
        [Column(Name = "DT_ULTIMA_INTEGRACAO_ESTOQUE_ECOMMERCE")]
        public DateTime? DataUltimaIntegracaoEstoqueEcommerce { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataUltimaIntegracaoPrecoEcommerce
        /// </summary>
        [Column(Name = "DT_ULTIMA_INTEGRACAO_PRECO_ECOMMERCE")]
        public DateTime? DataUltimaIntegracaoPrecoEcommerce { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade DataUltimaIntegracaoPedidoEcommerce
        /// </summary>
        [Column(Name = "DT_ULTIMA_INTEGRACAO_PEDIDO_ECOMMERCE")]
        public DateTime? DataUltimaIntegracaoPedidoEcommerce { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade MobileChaveAplicacao
        /// </summary>
        [Column(Name = "DS_MOBILE_CHAVE_APLICACAO")]
        public string MobileChaveAplicacao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade MobileChaveEmpresa
        /// </summary>
        [Column(Name = "DS_MOBILE_CHAVE_EMPRESA")]
        public string MobileChaveEmpresa { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade NumeroPlataformaIntegracao
        /// </summary>
        [Column(Name = "NR_PLATAFORMA_INTEGRACAO")]
        public int NumeroPlataformaIntegracao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade NumeroStatusPedidoIntegracao
        /// </summary>
        [Column(Name = "NR_STATUS_PEDIDO_INTEGRACAO")]
        public int NumeroStatusPedidoIntegracao { get; set; }
        /// <summary>
        /// Obtém ou define o valor da propriedade EnviaBloqueio
        /// </summary>
        /// <value>Verdadeiro ou falso</value>
        [Column(Name="X_ENVIA_BLOQUEIO")]
        public bool EnviaBloqueio { get; set; }


        #endregion
    }
}
