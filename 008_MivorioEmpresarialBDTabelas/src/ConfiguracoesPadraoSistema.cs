/*
 * Maps the TBL_CONFIGURACOES_PADRAO_SISTEMA table through LinqToDB. Every property is a column,
 * there are no associations or logic, and Codigo (CD_CONFIGURACAO) is the key. Most properties are
 * bool flags, and the rest are ints, decimals, strings and date or time values. Several column
 * prefixes do not match the mapped type, so the property type, not the column name, decides how
 * each value is read and written.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{

    [Table(Name = "TBL_CONFIGURACOES_PADRAO_SISTEMA")]
    public class ConfiguracoesPadraoSistema : TabelaBase
    {

        /// <summary>
        /// Key column, so updates and deletes locate the settings row by this value.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// The bool flags are non-nullable. A new instance starts with each of them false, and an
        /// insert from it stores false for any flag not assigned.
        /// </summary>
        [Column(Name = "X_CONTABILIZAR")]
        public bool Contabilizar { get; set; }

        [Column(Name = "DS_DIRETORIO_GERACAO_ARQUIVOS_DANFE")]
        public string DiretorioGeracaoArquivosDanfe { get; set; }

        /// <summary>
        /// Despite the DT_ prefix this column is mapped to int, so it is read and written as a
        /// whole number, not as a date.
        /// </summary>
        [Column(Name = "DT_HORARIO_GERACAO_ARQUIVOS_DANFE")]
        public int HorarioGeracaoArquivosDanfe { get; set; }

        /// <summary>
        /// Mapped to a nullable DateTime, so a missing value reads back as null rather than as a
        /// default date.
        /// </summary>
        [Column(Name = "DT_INTERVALO_GERACAO_ARQUIVOS")]
        public DateTime? HorarioIntervaloGeracaoArquivosDanfe { get; set; }

        [Column(Name = "X_VALIDAR_CLIENTES_FILIAL")]
        public bool ValidarClientesFilial { get; set; }

        [Column(Name = "X_UNIDADE_PRODUTIVA_OBRIGATORIA")]
        public bool UnidadeProdutivaObrigatoria { get; set; }

        /// <summary>
        /// Plain int, so no enum type limits which numbers can be stored here. The same holds for
        /// the other NR_ setting columns below.
        /// </summary>
        [Column(Name = "NR_FORMATO_LETRAS")]
        public int FormatoLetras { get; set; }

        [Column(Name = "X_NOVO_REGISTRO_GRAVAR_DETALHAMENTO")]
        public bool NovoRegistroGravarDetalhamento { get; set; }

        [Column(Name = "X_PERMITIR_ITEM_DUPLICADO")]
        public bool PermitirItemDuplicado { get; set; }

        [Column(Name = "X_PERMITIR_ITEM_DUPLICADO_ENTRADAS")]
        public bool PermitirItemDuplicadoEntradas { get; set; }

        [Column(Name = "X_BLOQUEAR_DESCONTO_CABECALHO_ITEM")]
        public bool BloquearDescontoCabecalhoitem { get; set; }

        [Column(Name = "X_ZERAR_DECONTO_ITEM")]
        public bool ZerarDescontoItem { get; set; }

        [Column(Name = "X_EXIBIR_ADIANTAMENTO_TODAS_FILIAIS")]
        public bool ExibirAdiantamentoTodasFiliais { get; set; }

        [Column(Name = "X_RECALCULAR_CUSTO_CONTAGEM")]
        public bool IsRecalcularCustoContagem { get; set; }

        [Column(Name = "X_UTILIZAR_DESCONTO_QUANTIDADE")]
        public bool UtilizarDescontoQuantidade { get; set; }

        [Column(Name = "X_BLOQUEAR_REGISTROS_EM_EDICAO")]
        public bool BloquearRegistrosEmEdicao { get; set; }

        [Column(Name = "X_RATEAR_DESCONTO_PRODUTO_PROMOCAO")]
        public bool RatearDescontoProdutoPromocao { get; set; }

        [Column(Name = "X_PERMITIR_ENTIDADE_DUPLICADA")]
        public bool PermitirEntidadeDuplicada { get; set; }

        [Column(Name = "X_CONTROLAR_ESTOQUE_SERVICOS")]
        public bool ControlarEstoqueServicos { get; set; }

        [Column(Name = "X_PERMITIR_ALTERAR_CLIENTE_LANCAMENTOS_SAIDA")]
        public bool PermitirAlterarClienteLancamentosSaida { get; set; }

        [Column(Name = "X_ENVIAR_EMAIL_TRANSPORTADOR")]
        public bool EnviarEmailTransportador { get; set; }

        [Column(Name = "X_CONFIGURA_COLUNA_GRID_PESQUISA")]
        public bool ConfiguraColinaGridPesquisa { get; set; }

        [Column(Name = "X_ATUALIZAR_CONTA_CONTABIL_ATUALIZAR_ENTIDADE")]
        public bool AtualizarContaContabil { get; set; }

        [Column(Name = "X_VALIDAR_DESCONTO_MARCA")]
        public bool ValidarDescontoMarca { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_PEDIDOS_PROPRIOS")]
        public bool VendedorVisualizaSomentePedidosProprios { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_ORCAMENTOS_PROPRIOS")]
        public bool VendedorVisualizaSomenteOrcamentosProprios { get; set; }

        [Column(Name = "X_VENDEDOR_VISUALIZA_SOMENTE_NOTA_VENDA_PROPRIOS")]
        public bool VendedorVisualizaSomenteNotaVendaProprios { get; set; }

        [Column(Name = "X_PERMISSAO_USUARIO_FILIAL")]
        public bool PermissaoUsuarioFilial { get; set; }




        /// <summary>
        /// No range is enforced by the mapping, so zero or negative counts can be stored.
        /// </summary>
        [Column(Name = "NR_COPIAS_GERAR_DANFE")]
        public int CopiasGerarDanfe { get; set; }

        [Column(Name = "NR_PADRAO_CONFIGURACAO_COLUNAS_PESQUISAS")]
        public int ConfigurarColunaPesquisa { get; set; }

        [Column(Name = "X_VALIDAR_NATUREZA_SAIDA_GRADE_TRIBUTARIA")]
        public bool ValidarNaturezaSaidaGradeTributaria { get; set; }

        [Column(Name = "NR_PADRAO_ORDENACAO_ESTOQUE_PESQUISA_MATERIAIS")]
        public int PadraoOrdernacaoEstoquePesquisaMateriais { get; set; }

        [Column(Name = "X_CRIAR_CONTA_CONTABIL_PLANO_TODAS_EMPRESAS")]
        public bool CriarContaContabilPlanoTodasEmpresas { get; set; }

        [Column(Name = "X_VALIDAR_ENTIDADES_ESPECIFICAS_MATERIAL")]
        public bool ValidarEntidadesEspecificasMateriais { get; set; }

        [Column(Name = "X_VERIFICAR_LIMITE_PRODUTO_PF_ANTES_DT_VENCIMENTO_PF")]
        public bool VerificarLimiteProdutoPfAntesDtVencimentoPf { get; set; }

        [Column(Name = "X_VERIFICAR_LIMITE_PRODUTO_EXERCITO_ANTES_DT_VENCIMENTO_EXERCITO")]
        public bool VerificarLimiteProdutoExercitoAntesDtVencimentoExercito { get; set; }

        [Column(Name = "X_VALIDAR_PESSOAS_AUTORIZADAS")]
        public bool ValidarPessoasAutorizadas { get; set; }

        [Column(Name = "X_PERMITE_ALTERAR_VEICULOS_NOVOS")]
        public bool PermitirAlterarVeiculosNovos { get; set; }

        [Column(Name = "NR_METODO_PERIODO_CONTABIL")]
        public int MetodoPeriodoContabil { get; set; }

        [Column(Name = "X_SUGERIR_ALMOXARIFADO_CONSULTA_ESTOQUE")]
        public bool SugerirAlmoxarifadoConsultaEstique { get; set; }

        /// <summary>
        /// The mixed-case column name is passed to LinqToDB exactly as written, so it has to match
        /// the database column under the database's own case rules.
        /// </summary>
        [Column(Name = "X_Usa_Atalho_Menu")]
        public bool UsarAtalhoMenu { get; set; }

        /// <summary>
        /// The three curve values are independent decimal columns, and nothing in this mapping
        /// checks their range or how they relate to each other.
        /// </summary>
        [Column(Name = "PR_CURVA_ABC_A")]
        public decimal CurvaAbcA { get; set; }

        [Column(Name = "PR_CURVA_ABC_B")]
        public decimal CurvaAbcB { get; set; }

        [Column(Name = "PR_CURVA_ABC_C")]
        public decimal CurvaAbcC { get; set; }

        /// <summary>
        /// The property name differs from the column name X_AJUSTEIDENTITY. LINQ queries use the
        /// property, while the generated SQL uses the column.
        /// </summary>
        [Column(Name = "X_AJUSTEIDENTITY")]
        public bool AjustarChavesPrimariais { get; set; }

        [Column(Name = "X_AJUSTEINDICE")]
        public bool AjustarIndices { get; set; }

        [Column(Name = "X_BACKUP_AUTOMATICO")]
        public bool EfeuarBackpAutomatico { get; set; }

        /// <summary>
        /// The NR_HORA_* columns hold hours as non-nullable ints, so no separate "not set" value
        /// exists for them. HoraExecutarCartaCobranca differs: it is a nullable TimeSpan.
        /// </summary>
        [Column(Name = "NR_HORA_EXECUTAR_INTEGRACAO_BASF")]
        public int HoraIntegracaoBasf { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_INTEGRACAO_RALSAREX")]
        public int HoraIntegracaoRalsarex { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_AJUSTES")]
        public int HoraExecutarAjustes { get; set; }

        [Column(Name = "NR_HORA_EXECUTAR_BACKUP")]
        public int HoraExecutarBackup { get; set; }

        /// <summary>
        /// A free-form string, so the mapping does not check the path or its format.
        /// </summary>
        [Column(Name = "DS_CAMINHO_SERVIDOR_BACKUP")]
        public string CaminhoBackup { get; set; }

        /// <summary>
        /// A plain int day count, with no minimum enforced by the mapping.
        /// </summary>
        [Column(Name = "NR_DIAS_MANTER_BACKUP")]
        public int NumeroDiasManterBackup { get; set; }

        [Column(Name = "X_FECHAR_SERVER_APP")]
        public bool FecharApp { get; set; }

        [Column(Name = "X_ABRIR_DESDOBRAMENTO_CUSTO_IMPORTACAO_XML")]
        public bool AbrirDesdobramentoCustoImportacaoXml { get; set; }

        /// <summary>
        /// Nullable, so a row with no stored date reads back as null.
        /// </summary>
        [Column(Name = "DT_GERACAO_ARQUIVOS")]
        public DateTime? DataGeracaoArquivos { get; set; }

        [Column(Name = "NR_REGISTROS_PESQUISA_PRODUTO")]
        public int NumeroRegistrosPesquisaProduto { get; set; }

        [Column(Name = "X_SENHAS_CRIPTOGRAFADAS")]
        public bool SenhasCriptografadas { get; set; }

        /// <summary>
        /// Mapped as TimeSpan?, which is null when no time is stored, unlike the int hour columns
        /// above.
        /// </summary>
        [Column(Name = "HR_EXECUTAR_CARTA_COBRANCA")]
        public TimeSpan? HoraExecutarCartaCobranca { get; set; }

        [Column(Name = "X_UTILIZA_SCHEMAS_REFORMA_TRIBUTARIA")]
        public bool UtilizaSchemasReformaTributaria { get; set; }

        [Column(Name = "X_UTILIZAR_CODIGO_INTERNO_IMPORTACAO_XML")]
        public bool UtilizaCodigoInternoImportacaoXml { get; set; }

        [Column(Name = "X_CONTA_GERENCIAL_OBRIGATORIA")]
        public bool ContaGerencialObrigatoria { get; set; }

        [Column(Name = "X_DESDOBRAMENTO_CUSTO_OBRIGATORIO")]
        public bool DesdobramentoCustoObrigatorio { get; set; }

        [Column(Name = "X_UTILIZA_TAGS_COMPRAS_GOVERNAMENTAIS")]
        public bool UtilizaTagsComprasGovernamentais { get; set; }
    }
}
