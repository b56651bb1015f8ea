/*
 * Maps rows of TBL_USUARIOS to objects through LinqToDB attributes, one property per column, and
 * adds one association that links the row to an Entidade record. The properties hold per-user
 * flags and limits alongside login, e-mail and SMTP credentials. The class only stores these
 * values and enforces none of them itself. Properties with initializers give instances built in
 * code a known state before insertion.
 */
using LinqToDB.Common;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table(Name = "TBL_USUARIOS")]
    public class Usuario : TabelaBase
    {
        #region Properties

        /// <summary>
        /// Codigo is the primary key without Identity, so the caller must supply a unique value
        /// before inserting, and LinqToDB writes it as given.
        /// </summary>
        [Column(Name = "CD_CODUSUARIO"), PrimaryKey]
        public int Codigo { get; set; }

        [Column(Name = "DS_EMAIL")]
        public string Email { get; set; }

        [Column(Name = "DS_USUARIO")]
        public string NomeUsuario { get; set; }

        [Column(Name = "DS_CODIGO_MOVIDESK")]
        public string CodigoMovidesk { get; set; }

        [Column(Name = "DS_SENHA")]
        public string Senha { get; set; }

        [Column(Name = "DS_EMAIL_SENHA")]
        public string SenhaEmail { get; set; }

        [Column(Name = "DS_EMAIL_NOME_CONTA")]
        public string NomeContaEmail { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        [Column(Name = "NR_DESTINO_IMPRESSAO")]
        public int NumeroDestinoImpressao { get; set; }

        [Column(Name = "X_EXIBIR_CONFIGURAR_IMPRESSAO")]
        public bool ExibirConfigurarImpressao { get; set; }

        [Column(Name = "X_PERMITIR_DESCONTO_ITEM")]
        public bool PermitirDescontoItem { get; set; }

        [Column(Name = "X_CONTROLA_IMPRESSAO_NOTA_FISCAL")]
        public bool ControlarImpressaoNotaFiscal { get; set; }

        [Column(Name = "DS_IMPRESSORA_PADRAO_DANFE")]
        public string ImpressoraPadraoDanfe { get; set; }

        [Column(Name = "X_PERMITIR_REIMPRIMIR_NOTA_FISCAL")]
        public bool PermitirReimprimirNotaFiscal { get; set; }

        [Column(Name = "X_PERMITIR_BAIXAR_ADIANTAMENTO_ENTIDADE")]
        public bool PermitirBaixarAdiantamentoEntidade { get; set; }

        [Column(Name = "X_PERMITIR_CONFIGURAR_COLUNAS")]
        public bool PermitirConfiguirarColunas { get; set; }

        /// <summary>
        /// DiasAlterarLancamentos is a non-nullable decimal, while DiasLogarSistema further down is
        /// a nullable int. Only the latter can come back null, so callers must check it before use.
        /// </summary>
        [Column(Name = "NR_DIAS_ALTERAR_LANCAMENTOS")]
        public decimal DiasAlterarLancamentos { get; set; }


        [Column(Name = "NR_ESTILO_IMPRESSAO")]
        public decimal EstiloImpressao { get; set; } = 0;

        [Column(Name = "X_PERMITIR_SELECIONAR_PROMOCAO")]
        public bool PermitirSelecionarPromocao { get; set; } = false;

        /// <summary>
        /// MinimoCaracterPesqusias is a decimal, so comparing it with an int length such as
        /// text.Length works through the implicit int-to-decimal conversion.
        /// </summary>
        [Column(Name = "NR_MINIMO_CARACTER_PESQUISAS")]
        public decimal MinimoCaracterPesqusias { get; set; }

        [Column(Name = "X_PERMITIR_DESBLOQUEAR_REGISTRO")]

        public bool PermitirDesbloquearRegistro { get; set; }

        [Column(Name = "X_PERMITIR_EDITAR_VALOR_MARKUP_CALCULADO")]

        public bool PermitirEditarValorMarkupCalculado { get; set; } = false;

        [Column(Name = "X_SUGERIR_DATA_ATUAL_LOGIN")]
        public bool SugerirDataAtualLogin { get; set; }

        [Column(Name = "X_ALTERA_ORCAMENTO_VENCIDO")]

        public bool AlterarOrcamentoVencido { get; set; } = false;

        [Column(Name = "X_PERMITIR_VALOR_ABAIXO_MINIMO_CONDICOES_ESPECIAIS")]
        public bool PermitirValorAbaixoMinimoCondicoesEspeciais { get; set; } = false;

        [Column(Name = "X_VISUALIZA_PRODUTO_INATIVOS")]
        public bool VisualizarProdutosInativos { get; set; } = false;

        [Column(Name = "X_EDOC")]
        public bool Edoc { get; set; } = false;

        [Column(Name = "X_EXIBIR_COMPROMISSOS_PENDENTE")]
        public bool ExibirCompromissosPendentes { get; set; } = false;

        [Column(Name = "X_EXIBIR_AVISO_ESTOQUE_MINIMO")]
        public bool ExibirAvisoEstoqueMinimo { get; set; } = false;

        [Column(Name = "VL_MAXIMO_AVANCAR_SITUACAO_ORCAMENTOS")]
        public decimal ValorMaximoAvancarSituacaoOrcamentos { get; set; }

        /// <summary>
        /// PermitirGerarMarkup holds a decimal, not a bool, and starts at 0, so callers test its
        /// numeric value rather than truth.
        /// </summary>
        [Column(Name = "NR_PERMISSAO_GERAR_MARKUP")]
        public decimal PermitirGerarMarkup { get; set; } = 0;

        [Column(Name = "X_SOLICITAR_SENHA_INTERNET_PROXY")]
        public bool SolicitarSenhaInternetProxy { get; set; } = false;

        [Column(Name = "X_AUTORIZA_ATIVAR_INATIVAR_CLIENTE")]
        public bool AutorizaAtivarInativarCliente { get; set; } = false;

        [Column(Name = "X_EXIBIR_MARGEM_ORCAMENTOS")]
        public bool ExibirMargemOrcamentos { get; set; } = false;

        [Column(Name = "X_VENDEDOR")]
        public bool Vendedor { get; set; } = false;

        [Column(Name = "X_PERMITE_IMPRIMIR_DANFE_CANCELADA")]
        public bool PermitirImprimirDanfeCancelada { get; set; } = false;

        /// <summary>
        /// CodigoGrupo is nullable, so a user row can be stored with a NULL group code.
        /// </summary>
        [Column(Name = "CD_GRUPO")]
        public int? CodigoGrupo { get; set; }

        [Column(Name = "NR_DIAS_LOGAR_SISTEMA")]
        public int? DiasLogarSistema { get; set; }

        [Column(Name = "X_ADMINISTRADOR")]
        public bool Administrador { get; set; } = false;

        /// <summary>
        /// CodigoEntidade uses null for no linked entity. CodigoEntidadeFuncionario below is a
        /// non-nullable int that starts at 0, so an unset employee link reads as 0 rather than
        /// null.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int? CodigoEntidade { get; set; }

        [Column(Name = "CD_ENTIDADE_FUNCIONARIO")]
        public int CodigoEntidadeFuncionario { get; set; } = 0;

        [Column(Name = "DS_LOGIN")]
        public string Login { get; set; }

        [Column(Name = "X_ALTERA_VALOR_FATURAMENTO")]
        public bool AlteraValorFaturamento { get; set; } = false;

        [Column(Name = "DS_USUARIO_SMTP")]
        public string UsuarioSmtp { get; set; }

        [Column(Name = "DS_SENHA_SMTP")]
        public string SenhaSmtp { get; set; }

        /// <summary>
        /// CodigoConfiguracaoEmail starts at 0 when not assigned, whereas CodigoContaCorrente below
        /// is nullable and starts null.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO_EMAIL")]
        public int CodigoConfiguracaoEmail { get; set; } = 0;

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? CodigoContaCorrente { get; set; }

        [Column(Name = "X_PERMITE_ALTERAR_VENDEDOR ")]
        public bool PermiteAlterarUsuario { get; set; }

        [Column(Name = "X_CONFERE_CAIXA ")]
        public bool ConfereCaixa { get; set; }

        /// <summary>
        /// The explicit null initializer matches the default for int?, so new instances carry no
        /// mobile id until one is assigned.
        /// </summary>
        [Column(Name = "CD_ID_MOBILE ")]
        public int? CodigoMobile { get; set; } = null;

        /// <summary>
        /// ValorOrdemCompra starts at 0 on instances built in code, so an insert that leaves it
        /// unset writes 0.
        /// </summary>
        [Column(Name = "VL_ORDEM_COMPRA")]
        public decimal ValorOrdemCompra { get; set; } = 0;

        [Column(Name = "X_AUTORIZA_ORDEM_COMPRA_ACIMA_LIMITE_DEPARTAMENTO")]
        public bool BoolAutorizaOrdemCompraAcimaLimiteDepartamento { get; set; } = false;

        [Column(Name = "X_VISUALIZA_LANCAMENTOS_OUTROS_FUNCIONARIOS")]
        public bool VisualizarLancamentosOutrosFuncionarios { get; set; } = false;

        [Column(Name = "X_VISUALIZOU_AVISO_STONE")]
        public bool VisualizouAvisoStone { get; set; } = false;

        [Column(Name = "X_AUTORIZA_MARKUP_EM_MASSA")]
        public bool AutorizaMarkupEmMassa { get; set; } = false;

        #endregion Properties

        #region Relacionamentos

        /// <summary>
        /// Association joins this row to Entidade by matching CodigoEntidade to Entidade.Codigo.
        /// LinqToDB fills the property only when a query asks for it, for example with LoadWith(u
        /// =&gt; u.Entidade); otherwise it stays null. It is also null when CodigoEntidade is null
        /// or has no matching row.
        /// </summary>
        [Column(Name = "CD_ENTIDADE"),
        Association(ThisKey = "CodigoEntidade", OtherKey = "Codigo")]
        public Entidade Entidade { get; set; }

        #endregion Relacionamentos

    }
}
