/*
 * Maps one row of TBL_USUARIOS through LINQ to SQL: identity and login data, email settings, and a
 * long list of per-user permission flags, limits and numeric options. Only CD_CODUSUARIO is the
 * key, and no member sets IsVersion or UpdateCheck. Under the library's default, every mapped
 * column is therefore compared with its originally loaded value when an update is submitted, so a
 * concurrent change to any column makes the update conflict.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_USUARIOS")]
    public class Usuario
    {
        /// <summary>
        /// cdCodusuario is the identity LINQ to SQL tracks, and changing it on an attached instance
        /// is rejected; cdUsuario and cdUsuarioat are separate int columns that are not part of the
        /// key.
        /// </summary>
        [Column(Name = "CD_CODUSUARIO", IsPrimaryKey = true)]
        public int cdCodusuario { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        /// <summary>
        /// Only cdEntidade, cdConfiguracaoEmail, cdDepartamento and CodigoContaCorrente are
        /// nullable value types; a NULL in any other int, Boolean, Decimal or DateTime column fails
        /// materialization.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public Int32? cdEntidade { get; set; }

        [Column(Name = "DS_USUARIO")]
        public String dsUsuario { get; set; }

        [Column(Name = "DS_LOGIN")]
        public String dsLogin { get; set; }

        /// <summary>
        /// dsSenha is mapped as a plain string and this class applies no conversion, so the
        /// property holds exactly what the column stores and what is written back; the same holds
        /// for dsEmailSenha.
        /// </summary>
        [Column(Name = "DS_SENHA")]
        public String dsSenha { get; set; }

        /// <summary>
        /// A new instance starts with every Boolean flag false, so any permission not set
        /// explicitly is stored as off when the row is inserted.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public Boolean xAtivo { get; set; }

        [Column(Name = "DS_EMAIL")]
        public String dsEmail { get; set; }

        [Column(Name = "DS_EMAIL_SENHA")]
        public String dsEmailSenha { get; set; }

        [Column(Name = "DS_SKYPE")]
        public String dsSkype { get; set; }

        /// <summary>
        /// dtCadastro and dtAtualizacao are non-nullable, so a newly constructed Usuario holds
        /// DateTime.MinValue in both until they are set.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// xAtualizacao is a separate Boolean column from dtAtualizacao, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        [Column(Name = "X_ATUALIZACAO")]
        public Boolean xAtualizacao { get; set; }

        [Column(Name = "X_AUTORIZA_CREDITO")]
        public Boolean xAutorizaCredito { get; set; }
        
        [Column(Name = "X_AUTORIZA_ORDEM_COMPRA")]
        public Boolean xAutorizaOrdemCompra { get; set; }

        [Column(Name = "X_EXIBIR_ORDEM_COMPRA_PENDENTE")]
        public Boolean xExibirOrdemCompraPendente { get; set; }

        [Column(Name = "X_VENDEDOR")]
        public Boolean xVendedor { get; set; }

        [Column(Name = "X_REPROVA_ORDEM_COMPRA")]
        public Boolean xReprovaOrdemCompra { get; set; }

        [Column(Name = "X_PESO_BALANCA")]
        public Boolean xPesoBalanca { get; set; }

        [Column(Name = "X_COMISSAO_NF")]
        public Boolean xComissaoNf { get; set; }

        /// <summary>
        /// cdConfiguracaoEmail is nullable, so a NULL column reads back as null rather than as
        /// zero.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO_EMAIL")]
        public Int32? cdConfiguracaoEmail { get; set; }

        [Column(Name = "X_EXIBIR_PEDIDOS_PENDENTE")]
        public Boolean xExibirPedidosPendente { get; set; }

        [Column(Name = "DS_EMAIL_NOME_CONTA")]
        public String dsEmailNomeConta { get; set; }

        [Column(Name = "X_EXIBIR_AVISO_ESTOQUE_MINIMO")]
        public Boolean xExibirAvisoEstoqueMinimo { get; set; }

        [Column(Name = "X_CANCELA_NF")]
        public Boolean xCancelaNf { get; set; }

        /// <summary>
        /// The Decimal amounts and percentages (vlOrdemCompra, vlMaximoBaixaTitulosCp and Cr, the
        /// two prMaximo values, vlCotaMensalOrdemCompra) have no range checks here and start at
        /// zero on a new instance.
        /// </summary>
        [Column(Name = "VL_ORDEM_COMPRA")]
        public Decimal vlOrdemCompra { get; set; }

        [Column(Name = "X_EXIBIR_TICKET_PESAGEM_PENDENTE")]
        public Boolean xExibirTicketPesagemPendente { get; set; }

        [Column(Name = "X_LEMBRAR_BACKUP")]
        public Boolean xLembrarBackup { get; set; }

        [Column(Name = "X_EXIBIR_ORDEM_PRODUCAO_PENDENTE")]
        public Boolean xExibirOrdemProducaoPendente { get; set; }

        [Column(Name = "X_PESQUISA_TITULOS_CP")]
        public Boolean xPesquisaTitulosCp { get; set; }

        [Column(Name = "X_PESQUISA_TITULOS_CR")]
        public Boolean xPesquisaTitulosCr { get; set; }

        [Column(Name = "VL_MAXIMO_BAIXA_TITULOS_CP")]
        public Decimal vlMaximoBaixaTitulosCp { get; set; }

        [Column(Name = "VL_MAXIMO_BAIXA_TITULOS_CR")]
        public Decimal vlMaximoBaixaTitulosCr { get; set; }

        [Column(Name = "X_ALTERAR_CME")]
        public Boolean xAlterarCme { get; set; }

        [Column(Name = "X_ALTERAR_ICMS")]
        public Boolean xAlterarIcms { get; set; }

        /// <summary>
        /// cdDepartamento is a single nullable code on the user row; UsuarioDepartamentosPermissao
        /// maps a separate table whose rows also carry CD_DEPARTAMENTO next to CD_CODUSUARIO.
        /// </summary>
        [Column(Name = "CD_DEPARTAMENTO")]
        public Int32? cdDepartamento { get; set; }

        [Column(Name = "X_ALTERA_VALOR_ORCAMENTO")]
        public Boolean xAlteraValorOrcamento { get; set; }

        [Column(Name = "X_ALTERA_VALOR_PRE_VENDA")]
        public Boolean xAlteraValorPreVenda { get; set; }

        [Column(Name = "X_ALTERA_VALOR_PEDIDOS")]
        public Boolean xAlteraValorPedidos { get; set; }

        [Column(Name = "X_AUTORIZA_DESCONTO")]
        public Boolean xAutorizaDesconto { get; set; }

        [Column(Name = "X_FECHAR_EMAIL")]
        public Boolean xFecharEmail { get; set; }

        [Column(Name = "X_DIGITA_LOTE")]
        public Boolean xDigitaLote { get; set; }

        [Column(Name = "X_AUTORIZA_DESCONTO_FINANCEIRO")]
        public Boolean xAutorizaDescontoFinanceiro { get; set; }

        /// <summary>
        /// prMaximoDescontoFinanceiro and prMaximoDescontoSaidas are plain Decimals, and nothing in
        /// this class fixes whether they hold a fraction or a whole-number percent.
        /// </summary>
        [Column(Name = "PR_MAXIMO_DESCONTO_FINANCEIRO")]
        public Decimal prMaximoDescontoFinanceiro { get; set; }

        [Column(Name = "DS_CABECALHO_EMAIL")]
        public String dsCabecalhoEmail { get; set; }

        [Column(Name = "DS_RODAPE_EMAIL")]
        public String dsRodapeEmail { get; set; }

        [Column(Name = "X_AUTORIZA_ENTREGA_PRODUTOS")]
        public Boolean xAutorizaEntregaProdutos { get; set; }

        [Column(Name = "X_BLOQUEAR_GERAR_NF_AUTOMATICA")]
        public Boolean xBloquearGerarNfAutomatica { get; set; }

        [Column(Name = "X_CQS")]
        public Boolean xCqs { get; set; }

        [Column(Name = "X_VISUALIZAR_TOTAL_ORDEM_SERVICO")]
        public Boolean xVisualizarTotalOrdemServico { get; set; }

        [Column(Name = "X_REGERA_BOLETO_EMITIDO")]
        public Boolean xRegeraBoletoEmitido { get; set; }

        [Column(Name = "X_PERMITIR_IMPRESSAO_ORDEM_COMPRA_SEM_AUTORIZACAO")]
        public Boolean xPermitirImpressaoOrdemCompraSemAutorizacao { get; set; }

        [Column(Name = "X_PERMITIR_CRIAR_COMPROMISSOS_OUTROS_USUARIOS")]
        public Boolean xPermitirCriarCompromissosOutrosUsuarios { get; set; }

        [Column(Name = "X_EXIBIR_COMPROMISSOS_OUTROS_USUARIOS")]
        public Boolean xExibirCompromissosOutrosUsuarios { get; set; }

        [Column(Name = "X_PERMITIR_PDV")]
        public Boolean xPermitirPdv { get; set; }

        [Column(Name = "X_PERMITIR_FINALIZAR_ORDEM_SERVICO")]
        public Boolean xPermitirFinalizarOrdemServico { get; set; }

        [Column(Name = "X_PERMITE_ACESSO_CHAMADOS_TECNICOS")]
        public Boolean xPermiteAcessoChamadosTecnicos { get; set; }

        [Column(Name = "X_PERMITIR_FINALIZAR_ORCAMENTO")]
        public Boolean xPermitirFinalizarOrcamento { get; set; }

        [Column(Name = "X_PERMITIR_CANCELAR_ORDEM_SERVICO")]
        public Boolean xPermitirCancelarOrdemServico { get; set; }

        [Column(Name = "X_PERMITIR_CANCELAR_ORCAMENTO")]
        public Boolean xPermitirCancelarOrcamento { get; set; }

        [Column(Name = "X_EXIBIR_SOLICITACAO_COMPRA_PENDENTE")]
        public Boolean xExibirSolicitacaoCompraPendente { get; set; }

        [Column(Name = "X_AUTORIZA_PAGAMENTO")]
        public Boolean xAutorizaPagamento { get; set; }

        [Column(Name = "PR_MAXIMO_DESCONTO_SAIDAS")]
        public Decimal prMaximoDescontoSaidas { get; set; }

        [Column(Name = "X_EXIBIR_SOLICITACAO_COMPRA_TRANSFERENCIA_PENDENTE")]
        public Boolean xExibirSolicitacaoCompraTransferenciaPendente { get; set; }

        [Column(Name = "X_CONTROLA_IMPRESSAO_NOTA_FISCAL")]
        public Boolean xControlaImpressaoNotaFiscal { get; set; }

        /// <summary>
        /// dsImpressoraPadraoDanfe, like the other String columns, is nullable by type, so a NULL
        /// column simply leaves it null.
        /// </summary>
        [Column(Name = "DS_IMPRESSORA_PADRAO_DANFE")]
        public String dsImpressoraPadraoDanfe { get; set; }

        [Column(Name = "X_PERMITIR_CONFIGURAR_COLUNAS")]
        public Boolean xPermitirConfigurarColunas { get; set; }

        [Column(Name = "X_PERMITIR_BAIXAR_ADIANTAMENTO_ENTIDADE")]
        public Boolean xPermitirBaixarAdiantamentoEntidade { get; set; }

        [Column(Name = "X_PERMITIR_REIMPRIMIR_NOTA_FISCAL")]
        public Boolean xPermitirReimprimirNotaFiscal { get; set; }

        [Column(Name = "X_BAIXA_CHEQUE")]
        public Boolean xBaixaCheque { get; set; }

        /// <summary>
        /// nrMetodoPadraoAgrupamentoFatura, nrTelaClientesAbrir and nrDiasAlterarLancamentos are
        /// non-nullable ints with no validation here, and each starts at zero on a new instance.
        /// </summary>
        [Column(Name = "NR_METODO_PADRAO_AGRUPAMENTO_FATURA")]
        public int nrMetodoPadraoAgrupamentoFatura { get; set; }

        [Column(Name = "X_PERMITIR_ALTERAR_OPCOES_AGRUPAMENTO_FATURA")]
        public Boolean xPermitirAlterarOpcoesAgrupamentoFatura { get; set; }

        [Column(Name = "X_AUTORIZA_COTA_MENSAL_ORDEM_COMPRA")]
        public Boolean xAutorizaCotaMensalOrdemCompra { get; set; }

        [Column(Name = "VL_COTA_MENSAL_ORDEM_COMPRA")]
        public Decimal vlCotaMensalOrdemCompra { get; set; }

        [Column(Name = "NR_TELA_CLIENTES_ABRIR")]
        public Int32 nrTelaClientesAbrir { get; set; }

        [Column(Name = "X_UTILIZAR_FORMA_PAGAMENTO_TITULO_AGRUPAMENTO_FATURA")]
        public Boolean xUtilizarFormaPagamentoTituloAgrupamentoFatura { get; set; }

        [Column(Name = "X_EXIBIR_PENDENCIAS_FINANCEIRAS_LANCAMENTO")]
        public Boolean xExibirPendenciasFinanceirasLancamento { get; set; }

        [Column(Name = "X_PERMITIR_DESCONTO_ITEM")]
        public Boolean xPermitirDescontoItem { get; set; }

        /// <summary>
        /// UsuariosPermissoesFiliais and the permission search type carry a similarly named
        /// NR_DIAS_ALTERAR_DADOS column, but that is a different column from this one.
        /// </summary>
        [Column(Name = "NR_DIAS_ALTERAR_LANCAMENTOS")]
        public Int32 nrDiasAlterarLancamentos { get; set; }

        [Column(Name = "X_CONTROLA_IMPRESSAO_REQUISICAO")]
        public Boolean xControlaImpressaoRequisicao { get; set; }

        [Column(Name = "X_CONTROLA_REIMPRESSAO_REQUISICAO")]
        public Boolean xControlaReimpressaoRequisicao { get; set; }

        /// <summary>
        /// The property name departs from the abbreviated naming of the others, but the Column
        /// attribute still binds it to CD_CONTA_CORRENTE, so renaming the property leaves the SQL
        /// mapping unchanged.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? CodigoContaCorrente { get; set; }
    }
}
