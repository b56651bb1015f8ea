/*
 * Maps one row of TBL_CONFIGURACOES_ORCAMENTOS for LinqToDB. The row holds the quote settings for
 * a company and branch. These include the default status and invoice series, optional default
 * wallet, payment method, freight and quote type codes, numeric defaults such as due days and
 * history size, text defaults for validity, taxes and profit and margin rules, and many on/off
 * flags stored in X_ columns. Each property maps one column directly, so the class applies no
 * rules or ranges of its own.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento
{
    [Table("TBL_CONFIGURACOES_ORCAMENTOS")]
    public class ConfiguracaoOrcamento : TabelaBase
    {
        /// <summary>
        /// Because this column is an identity, LinqToDB leaves it out of inserts and the database
        /// assigns it. Because it is also the primary key, updates by entity match on it.
        /// </summary>
        [Column("CD_CONFIGURACAO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoConfiguracao { get; set; }
        /// <summary>
        /// Company and branch are non-nullable, so a new instance left unset is inserted with 0 for
        /// both.
        /// </summary>
        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// The enum-typed column is converted by LinqToDB to and from EStatusLancamento. It is
        /// required here, while the situation status at CD_STATUS_SITUACAO is nullable.
        /// </summary>
        [Column("CD_STATUS_PADRAO")]
        public EStatusLancamento CodigoStatusPadrao { get; set; }
        /// <summary>
        /// Both series codes are nullable, so "no default series" is stored as NULL rather than 0.
        /// </summary>
        [Column("CD_SERIE_PADRAO_NF")]
        public int? CodigoSeriePadraoNf { get; set; }
        [Column("CD_SERIE_PADRAO_NFS")]
        public int? CodigoSeriePadraoNfs { get; set; }
        [Column("CD_STATUS_SITUACAO")]
        public EStatusLancamento? CodigoStatusSituacao { get; set; }
        [Column("X_SUGERIR_OBS_NF_PRODUTO")]
        public bool BoolSugerirObsNfProduto { get; set; }
        /// <summary>
        /// Screen and report numbers are plain ints with no range check here; whatever value the
        /// column holds is returned as is.
        /// </summary>
        [Column("NR_TELA_ORCAMENTO_ABRIR")]
        public int NumeroTelaOrcamentoAbrir { get; set; }
        [Column("X_EXIBIR_ITENS_PESQUISA")]
        public bool BoolExibirItensPesquisa { get; set; }
        [Column("X_OBRIGAR_INFORMAR_SITUACAO")]
        public bool BoolObrigarInformarSituacao { get; set; }
        [Column("X_OBS_CARTEIRA_NF")]
        public bool BoolObsCarteiraNf { get; set; }
        [Column("X_OBS_FORMA_PAGAMENTO_NF")]
        public bool BoolObsFormaPagamentoNf { get; set; }
        [Column("X_OBS_VENDEDOR_NF")]
        public bool BoolObsVendedorNf { get; set; }
        [Column("X_GRAVAR_ITENS_PESQUISA")]
        public bool BoolGravarItensPesquisa { get; set; }
        [Column("NR_RELATORIO_PADRAO")]
        public int NumeroRelatorioPadrao { get; set; }
        /// <summary>
        /// This flag lacks the Bool prefix of its neighbours but maps to an X_ column just like
        /// them.
        /// </summary>
        [Column("X_VALIDA_ESTOQUE")]
        public bool ValidaEstoque { get; set; }
        [Column("CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [Column("CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }
        [Column("CD_FRETE")]
        public int? CodigoFrete { get; set; }
        [Column("X_EMITIR_SOM_ALERTA_ORCAMENTO_PENDENTE")]
        public bool BoolEmitirSomAlertaOrcamentoPendente { get; set; }
        [Column("X_VALIDAR_SALDO_IMPORTACAO_PARCIAL")]
        public bool BoolValidarSaldoImportacaoParcial { get; set; }
        [Column("X_PERMITIR_GERAR_SOLICITACAO_TRANSFERENCIA_DIFERENCA_ESTOQUE")]
        public bool BoolPermitirGerarSolicitacaoTransferenciaDiferencaEstoque { get; set; }
        [Column("X_VALIDAR_CARTEIRA_FORMA_PAGAMENTO")]
        public bool BoolValidarCarteiraFormaPagamento { get; set; }
        [Column("X_FINALIZAR_AUTORIZAR")]
        public bool BoolFinalizarAutorizar { get; set; }
        [Column("X_ATUALIZAR_VALORES_TABELA_PRECO_ALTERAR_FR_PAGTO")]
        public bool BoolAtualizarValoresTabelaPrecoAlterarFrPagto { get; set; }
        /// <summary>
        /// The amount is decimal, so it keeps the column's exact fractional value without
        /// floating-point rounding.
        /// </summary>
        [Column("VL_SERVICOS_AVISTA")]
        public decimal ValorServicosAvista { get; set; }
        [Column("X_FINALIZAR_ORCAMENTO_GERAR_PEDIDO")]
        public bool BoolFinalizarOrcamentoGerarPedido { get; set; }
        [Column("X_VALIDAR_VENCIMENTO")]
        public bool BoolValidarVencimento { get; set; }
        [Column("NR_DIAS_PADRAO_VENCIMENTO")]
        public int NumeroDiasPadraoVencimento { get; set; }
        [Column("X_VALIDAR_PROMOCAO_GRAVAR_ITENS_PESQUISA")]
        public bool BoolValidarPromocaoGravarItensPesquisa { get; set; }
        [Column("X_ATUALIZAR_VALORES_FATURAR_ORCAMENTO_VENCIDO")]
        public bool BoolAtualizarValoresFaturarOrcamentoVencido { get; set; }
        /// <summary>
        /// Defaults to an empty string, so inserting a fresh instance without setting it writes an
        /// empty string instead of NULL; the same holds for DescricaoImpostosPadrao.
        /// </summary>
        [Column("DS_VALIDADE_PADRAO")]
        public string DescricaoValidadePadrao { get; set; } = string.Empty;
        [Column("DS_IMPOSTOS_PADRAO")]
        public string DescricaoImpostosPadrao { get; set; } = string.Empty;
        [Column("X_VALIDAR_VENDAS_APRAZO")]
        public bool BoolValidarVendasAprazo { get; set; }
        [Column("X_VALIDAR_COMISSAO_TABELA_PRECO")]
        public bool BoolValidarComissaoTabelaPreco { get; set; }
        /// <summary>
        /// The name starts with ValorX, but the type is bool and the column is an X_ flag;
        /// ValorXUtilizarCustoDigitado below follows the same pattern.
        /// </summary>
        [Column("X_VALIDAR_DESCONTO_VL_MINIMO_VENDA")]
        public bool ValorXValidarDescontoMinimoVenda { get; set; }
        [Column("X_HABILITAR_DESCONTO_JANELA_GRAVAR_ITENS")]
        public bool BoolHabilitarDescontoJanelaGravarItens { get; set; }
        [Column("NR_REGISTROS_HISTORICO_ULTIMAS_VENDAS_ORCAMENTOS")]
        public int NumeroRegistrosHistoricoUltimasVendasOrcamentos { get; set; }
        [Column("X_EXIBIR_CONSULTA_ESTOQUE_LOTES")]
        public bool BoolExibirConsultaEstoqueLotes { get; set; }
        [Column("X_EXPORTAR_OBS_ITEM")]
        public bool BoolExportarObsItem { get; set; }
        [Column("X_GERAR_CODIGO_NOME_CLIENTE_OBS_NF")]
        public bool BoolGerarCodigoNomeClienteObsNf { get; set; }
        [Column("X_STATUS_SITUACAO_FATURAMENTO_LIMITE_CREDITO_DISPONIVEL")]
        public bool BoolStatusSituacaoFaturamentoLimiteCreditoDisponivel { get; set; }
        [Column("X_ZERAR_DESCONTO_ALTERAR_FORMA_PAGAMENTO")]
        public bool BoolZerarDescontoAlterarFormaPagamento { get; set; }
        [Column("X_ATUALIZA_VALOR_ORCAMENTO_VENCIMENTO")]
        public bool BoolAtualizaValorOrcamentoVencimento { get; set; }
        [Column("X_FATURAMENTO_RAPIDO")]
        public bool BoolFaturamentoRapido { get; set; }
        [Column("X_ATUALIZA_REGRA_OBS_GERAR_NF")]
        public bool BoolAtualizaRegraObsGerarNf { get; set; }
        [Column("X_UTILIZAR_VL_CUSTO_DIGITADO")]
        public bool ValorXUtilizarCustoDigitado { get; set; }
        [Column("X_HABILITAR_COMISSAO")]
        public bool BoolHabilitarComissao { get; set; }
        [Column("X_VALIDAR_ESTOQUE_GERAR_PEDIDO")]
        public bool BoolValidarEstoqueGerarPedido { get; set; }
        /// <summary>
        /// Holds the decimal from column Vl_FRETE; code that needs that column must use this
        /// property under its name as written.
        /// </summary>
        [Column("Vl_FRETE")]
        public decimal _DefinirNomeManualmente_ { get; set; }
        [Column("X_OBRIGATORIO_INFORMAR_TIPO_ORCAMENTO")]
        public bool BoolObrigatorioInformarTipoOrcamento { get; set; }
        /// <summary>
        /// The default quote type is optional (NULL means none) and sits next to the flag that
        /// makes informing a quote type mandatory.
        /// </summary>
        [Column("CD_TIPO_ORCAMENTO_PADRAO")]
        public int? CodigoTipoOrcamentoPadrao { get; set; }
        [Column("X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO")]
        public bool BoolValidarMelhorDiaFormaPagamento { get; set; }
        /// <summary>
        /// This margin flag is non-nullable, so it is always true or false.
        /// </summary>
        [Column("X_METODO_CALCULO_MARGEM")]
        public bool BoolMetodoCalculoMargem { get; set; }
        [Column("X_CANCELAR_NOTA_FISCAL_VINCULADA")]
        public bool BoolCancelarNotaFiscalVinculada { get; set; }
        [Column("X_OBRIGAR_INDICADOR_VENDA")]
        public bool BoolObrigarIndicadorVenda { get; set; }
        [Column("X_EXIBIR_ADIANTAMENTO_CLIENTE")]
        public bool BoolExibirAdiantamentoCliente { get; set; }
        [Column("CD_FILIAL_ORIGEM_TRANSFERENCIA")]
        public int? CodigoFilialOrigemTransferencia { get; set; }
        /// <summary>
        /// The profit and margin rule strings have no initializer, so unlike the validity and tax
        /// texts they start as null on a new instance.
        /// </summary>
        [Column("DS_REGRA_LUCRO")]
        public string DescricaoRegraLucro { get; set; }
        [Column("DS_REGRA_MARGEM")]
        public string DescricaoRegraMargem { get; set; }
        /// <summary>
        /// The global margin flag is nullable, giving three states, where null means unset, unlike
        /// BoolMetodoCalculoMargem.
        /// </summary>
        [Column("X_METODO_GLOBAL_CALCULO_MARGEM")]
        public bool? BoolMetodoGlobalCalculoMargem { get; set; }
        [Column("X_FINALIZAR_ORCAMENTO_GERAR_ORDEM_SERVICO")]
        public bool BoolFinalizarOrcamentoGerarOrdemServico { get; set; }

    }

}
