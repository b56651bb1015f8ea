/*
 * Maps a service-order settings row, identified by cdConfiguracao and carrying company and branch
 * codes, to a LINQ to SQL entity. The row holds bool switches, nullable default codes and two int
 * selectors. The class acts on none of these values itself. A DataContext reads and writes them
 * through the column names in the attributes.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONFIGURACOES_ORDEM_SERVICO")]
    public class OrdemServicoConfiguracoes : EntidadeBase
    {
        /// <summary>
        /// The key has no IsDbGenerated flag, so inserts send the value set here. The mapping makes
        /// only this key unique; it does not stop two rows from sharing cdEmpresa and cdFilial.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int cdConfiguracao { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        /// <summary>
        /// Non-nullable here, though the service order's CD_STATUS_SITUACAO is int?. LINQ to SQL
        /// rejects a NULL from this column when it reads the row.
        /// </summary>
        [Column(Name = "CD_STATUS_SITUACAO")]
        public int cdStatusSituacao { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        /// <summary>
        /// Default codes are nullable, so null means no default is set, which is different from a
        /// code of 0.
        /// </summary>
        [Column(Name = "CD_STATUS_PADRAO")]
        public int? cdStatusPadrao { get; set; }
        [Column(Name = "CD_SERIE_PADRAO_NF")]
        public int? cdSeriePadraoNf { get; set; }
        [Column(Name = "CD_SERIE_PADRAO_NFS")]
        public int? cdSeriePadraoNfs { get; set; }
        /// <summary>
        /// Every X_ property in this class is a non-nullable bool, so a newly constructed instance
        /// has each switch false until it is filled from the database.
        /// </summary>
        [Column(Name = "X_EXIBIR_OS_CANCELADA")]
        public bool xExibirOsCancelada { get; set; }
        [Column(Name = "X_VALIDA_ESTOQUE")]
        public bool xValidaEstoque { get; set; }
        [Column(Name = "X_PERMITIR_ALTERAR_OBS_TRANSPORTE_OS_FATURADA")]
        public bool xPermitirAlterarObsTransporteOsFaturada { get; set; }
        [Column(Name = "X_VALIDAR_PENDENCIA_FINANCEIRA")]
        public bool xValidarPendenciaFinanceira { get; set; }
        [Column(Name = "X_IMPORTAR_OBS_ITEM_OS_PARA_NF")]
        public bool xImportarObsItemOsParaNf { get; set; }
        [Column(Name = "CD_TIPO_DOCUMENTO_ENTRADA")]
        public int? cdTipoDocumentoEntrada { get; set; }
        [Column(Name = "CD_TIPO_DOCUMENTO_SAIDA")]
        public int? cdTipoDocumentoSaida { get; set; }
        [Column(Name = "CD_TIPO_DOCUMENTO_DEVOLUCAO")]
        public int? cdTipoDocumentoDevolucao { get; set; }
        [Column(Name = "X_CLIENTE_OBRIGATORIO")]
        public bool xClienteObrigatorio { get; set; }
        /// <summary>
        /// A plain int with no range set in the mapping, so any stored value is accepted, and an
        /// unset value is 0.
        /// </summary>
        [Column(Name = "NR_TELA_ORDEM_SERVICO_ABRIR")]
        public int nrTelaOrdemServicoAbrir { get; set; }
        /// <summary>
        /// Nullable here, while the service order's cdCarteira and cdFormaPagamento are plain ints.
        /// Copying a null from these settings into an order needs an explicit fallback value.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? cdFormaPagamento { get; set; }
        [Column(Name = "NR_FORMA_EXPORTACAO_ORCAMENTO")]
        public int nrFormaExportacaoOrcamento { get; set; }
        [Column(Name = "X_PERMITE_DETALHAR_SERVICOS")]
        public bool xPermiteDetalharServicos { get; set; }
        [Column(Name = "X_DESATIVAR_SITUACAO")]
        public bool xDesativarSituacao { get; set; }
        [Column(Name = "X_FINALIZAR_ORDEM_SERVICO_GERAR_ORCAMENTO")]
        public bool xFinalizarOrdemServicoGerarOrcamento { get; set; }
        [Column(Name = "X_TECNICO_VENDEDOR")]
        public bool xTecnicoVendedor { get; set; }
        [Column(Name = "X_GRAVAR_ITENS_PESQUISA")]
        public bool xGravarItensPesquisa { get; set; }
        [Column(Name = "x_GRAVAR_SERVICOS_PESQUISA")]
        public bool xGravarServicosPesquisa { get; set; }
        [Column(Name = "X_ATUALIZA_REGRA_OBS_GERAR_NF")]
        public bool xAtualizaRegraObsGerarNf { get; set; }
        [Column(Name = "X_VALIDA_ESTOQUE_MATERIA_PRIMA")]
        public bool xValidaEstoqueMateriaPrima { get; set; }
        [Column(Name = "X_GRAVA_OBS_CADASTRO_CLIENTE_NA_OBS_DA_OS")]
        public bool xGravaObsCadastroClienteNaObsDaOs { get; set; }
        [Column(Name = "X_GERAR_PARCELAS_DT_ENTREGA")]
        public bool xGerarParcelasDtEntrega { get; set; }
        [Column(Name = "X_GERAR_ANOTACAO_AGENDA_COMPROMISSO_INDIVIDUAL_PRODUTO_DATA_ENTREGA")]
        public bool xGerarAnotacaoAgendaCompromissoIndividualProdutoDataEntrega { get; set; }
        [Column(Name = "X_GERAR_ORDEM_PRODUCAO_SOMENTE_PRODUTOS")]
        public bool xGerarOrdemProducaoSomenteProdutos { get; set; }
        [Column(Name = "X_VALIDA_ESTOQUE_QUANTIDADE_ORDEM_SERVICO_ANTERIOR")]
        public bool xValidaEstoqueQuantidadeOrdemServicoAnterior { get; set; }
    }
}
