/*
 * Maps one TBL_USUARIOS row with LINQ to SQL attributes: identity and login, stored credential
 * strings, printing and e-mail settings, and a long list of per-user permission flags and limits.
 * The class has no logic, so a permission is only the bool or number stored in its column, and any
 * check lives in the code that reads it. Value-type properties need a non-NULL column to load,
 * while the int? ones accept NULL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Usuarios
{
	[Table(Name = "TBL_USUARIOS")]
	public class Usuario : IEntidadeBase
	{
        #region Propriedades 

		/// <summary>
		/// Codigo is the primary key; CodigoUsuario and CodigoUsuarioAtualizou are separate columns
		/// and must not be confused with it.
		/// </summary>
		[Column(IsPrimaryKey = true, Name = "CD_CODUSUARIO")]
		public int Codigo { get; set; }

		[Column(Name = "DS_EMAIL")]
		public string Email { get; set; }

		[Column(Name = "DS_USUARIO")]
		public string NomeUsuario { get; set; }

		[Column(Name = "DS_CODIGO_MOVIDESK")]
		public string CodigoMovidesk { get; set; }

		/// <summary>
		/// This is nullable, so a user may have no code here; compare with null before using the
		/// value.
		/// </summary>
		[Column(Name = "CD_DESKMANAGER")]
		public int? CodigoDeskManager { get; set; }

		/// <summary>
		/// Senha, SenhaEmail and SenhaSmtp map directly to their columns with no conversion in this
		/// class, so they hold exactly the stored text.
		/// </summary>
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

		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }

		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		/// <summary>
		/// Both dates are non-nullable, so every row needs them set before it can be loaded or
		/// inserted.
		/// </summary>
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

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
		/// DiasAlterarLancamentos and count-like settings further down, such as EstiloImpressao,
		/// MinimoCaracterPesqusias and PermitirGerarMarkup, are typed decimal, so code that uses
		/// them as whole numbers must convert.
		/// </summary>
		[Column(Name = "NR_DIAS_ALTERAR_LANCAMENTOS")]
		public decimal DiasAlterarLancamentos { get; set; }

		[Column(Name = "VL_MARGEM_CONFERENCIA_CAIXA")]
		public decimal ValorMargemConferenciaCaixa { get; set; }

		[Column(Name = "NR_ESTILO_IMPRESSAO")]
		public decimal EstiloImpressao { get; set; }

		[Column(Name = "X_PERMITIR_SELECIONAR_PROMOCAO")]
		public bool PermitirSelecionarPromocao { get; set; }

		[Column(Name = "NR_MINIMO_CARACTER_PESQUISAS")]
		public decimal MinimoCaracterPesqusias { get; set; }

		[Column(Name = "X_PERMITIR_DESBLOQUEAR_REGISTRO")]
		public bool PermitirDesbloquearRegistro { get; set; }

		[Column(Name = "X_PERMITIR_EDITAR_VALOR_MARKUP_CALCULADO")]
		public bool PermitirEditarValorMarkupCalculado { get; set; }

		[Column(Name = "X_SUGERIR_DATA_ATUAL_LOGIN")]
		public bool SugerirDataAtualLogin { get; set; }

		[Column(Name = "X_ALTERA_ORCAMENTO_VENCIDO")]
		public bool AlterarOrcamentoVencido { get; set; }

		[Column(Name = "X_PERMITIR_VALOR_ABAIXO_MINIMO_CONDICOES_ESPECIAIS")]
		public bool PermitirValorAbaixoMinimoCondicoesEspeciais { get; set; }

		[Column(Name = "X_VISUALIZA_PRODUTO_INATIVOS")]
		public bool VisualizarProdutosInativos { get; set; }

		[Column(Name = "X_PERMITE_VISUALIZAR_LANCAMENTOS_OUTROS_USUARIOS")]
		public bool VisualizarLancamentosOutrosUsuarios { get; set; }

		[Column(Name = "X_EDOC")]
		public bool Edoc { get; set; }

		[Column(Name = "X_EXIBIR_COMPROMISSOS_PENDENTE")]
		public bool ExibirCompromissosPendentes { get; set; }

		/// <summary>
		/// This is a decimal limit, not a flag, and it defaults to zero on a new object.
		/// </summary>
		[Column(Name = "VL_MAXIMO_AVANCAR_SITUACAO_ORCAMENTOS")]
		public decimal ValorMaximoAvancarSituacaoOrcamentos { get; set; }

		[Column(Name = "NR_PERMISSAO_GERAR_MARKUP")]
		public decimal PermitirGerarMarkup { get; set; }

		[Column(Name = "X_SOLICITAR_SENHA_INTERNET_PROXY")]
		public bool SolicitarSenhaInternetProxy { get; set; }

		[Column(Name = "X_AUTORIZA_ATIVAR_INATIVAR_CLIENTE")]
		public bool AutorizaAtivarInativarCliente { get; set; }

		[Column(Name = "X_EXIBIR_MARGEM_ORCAMENTOS")]
		public bool ExibirMargemOrcamentos { get; set; }

		[Column(Name = "X_VENDEDOR")]
		public bool Vendedor { get; set; }

		[Column(Name = "X_PERMITE_IMPRIMIR_DANFE_CANCELADA")]
		public bool PermitirImprimirDanfeCancelada { get; set; }

		/// <summary>
		/// CodigoGrupo and DiasLogarSistema are nullable, so "no group" and "no login-day limit"
		/// can be held as null rather than zero.
		/// </summary>
		[Column(Name = "CD_GRUPO")]
		public int? CodigoGrupo { get; set; }

		[Column(Name = "NR_DIAS_LOGAR_SISTEMA")]
		public int? DiasLogarSistema { get; set; }

		/// <summary>
		/// Administrador is only a stored bool; nothing here makes it override the other permission
		/// flags.
		/// </summary>
		[Column(Name = "X_ADMINISTRADOR")]
		public bool Administrador { get; set; }

		[Column(Name = "CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }

		[Column(Name = "DS_LOGIN")]
		public string Login { get; set; }

		[Column(Name = "X_ALTERA_VALOR_FATURAMENTO")]
		public bool AlteraValorFaturamento { get; set; }

		[Column(Name = "DS_USUARIO_SMTP")]
		public string UsuarioSmtp { get; set; }

		[Column(Name = "DS_SENHA_SMTP")]
		public string SenhaSmtp { get; set; }

		/// <summary>
		/// This is non-nullable, unlike CodigoContaCorrente below, so the column must hold a value
		/// for every loaded row.
		/// </summary>
		[Column(Name = "CD_CONFIGURACAO_EMAIL")]
		public int CodigoConfiguracaoEmail { get; set; }

		/// <summary>
		/// The account and history codes here are nullable while their descriptions are plain
		/// strings, so a code can be null whether or not a description is present.
		/// </summary>
		[Column(Name = "CD_CONTA_CORRENTE")]
		public int? CodigoContaCorrente { get; set; }

		[Column(Name = "X_PERMITE_ALTERAR_VENDEDOR ")]
		public bool PermiteAlterarUsuario { get; set; }

		[Column(Name = "X_CONFERE_CAIXA ")]
		public bool ConfereCaixa { get; set; }

		[Column(Name = "CD_CONTA_SUPRIMENTO")]
		public int? ContaSuprimento { get; set; }

		[Column(Name = "DS_CONTA_SUPRIMENTO")]
		public string ContaSuprimentoDescricao { get; set; }

		[Column(Name = "CD_HISTORICO_SUPRIMENTO")]
		public int? CodigoHistoricoSuprimento { get; set; }

		[Column(Name = "DS_HISTORICO_SUPRIMENTO")]
		public string HistoricoSuprimento { get; set; }

		[Column(Name = "X_COMISSAO_ORCAMENTO")]
		public bool ComissaoOrcamento { get; set; }

		[Column(Name = "X_OBRIGAR_CONFERIR_PRODUTOS")]
		public bool ObrigarConferirProdutos { get; set; }

		[Column(Name = "X_AUTORIZA_CREDITO")]
		public bool AutorizaCredito { get; set; }

		[Column(Name = "X_PERMITE_FINALIZAR_COMPRA")]
		public bool FinalizarCompra { get; set; }

		[Column(Name = "X_PERMITE_VISUALIZAR_LANCAMENTOS_FINANCEIROS_OUTROS_USUARIOS")]
		public bool VisualizarLancamentosFinanceirosOutrosUsuarios { get; set; }

		/// <summary>
		/// Bool flags start false on a newly built object, so a new user has this flag false until
		/// it is set and saved otherwise.
		/// </summary>
		[Column(Name = "X_ACEITAR_AVISO_REFORMA_TRIBUTARIA")]
		public bool AceitarAvisoReformaTributaria { get; set; }

		[Column(Name = "X_AVISO_NFSE")]
		public bool AvisoNfse { get; set; }

		[Column(Name = "X_PERMITE_ALTERAR_JUROS_MULTA")]
		public bool PermiteAlterarJurosMulta { get; set; }

		#endregion 
	}
}
