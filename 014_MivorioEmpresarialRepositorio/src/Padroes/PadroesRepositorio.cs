/*
 * Data access for system-wide settings and per-user form permissions, built on RepositorioBasico
 * and its bcd calls. Default settings come from the generator lookup with an empty filter, and
 * personalization comes from SQL produced by GeradorSql. The close-request flag is written with a
 * plain UPDATE. The permission lookup joins users, permissions and forms, filtered by form name
 * and user code.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Padroes;
using Mivorio.Mapper;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Padroes
{
    public class PadroesRepositorio : RepositorioBasico
    {
        public PadroesRepositorio(IRepositorioBase repositorio) : base(repositorio) { }

        public ConfiguracoesPadraoSistema ObterConfiguracoesPadraoSistema()
        {
            // Passes an empty filter string, so no row condition is supplied to the generator
            // lookup.
            return bcd.BuscarPorQueryGerador<ConfiguracoesPadraoSistema>(string.Empty);
        }
        public ConfiguracaoPersonalizacao ObterConfiguracoesPersonalizacao()
        {
            // The SELECT text is generated by GeradorSql for ConfiguracaoPersonalizacao and then
            // run as a complete query.
            return bcd.BuscarPorQuery<ConfiguracaoPersonalizacao>(new GeradorSql().GerarSqlSelecaoControles<ConfiguracaoPersonalizacao>());
        }
        public void AtualizarSolicitacaoFechamentoApp(bool fechar)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_CONFIGURACOES_PADRAO_SISTEMA ");
            // The UPDATE has no WHERE clause, so every row of TBL_CONFIGURACOES_PADRAO_SISTEMA
            // gets the flag: true writes 1 and false writes 0.
            sql.AppendLine($"   SET X_FECHAR_SERVER_APP = {(fechar ? 1 : 0)}");

            // Runs the statement through bcd.Query, not ExecutarComando as the other repositories'
            // updates do.
            bcd.Query(sql.ToString());
        }
        public DadosUsuarioPermissao ObterDadosUsuariosPermissao(int codigoUsuario, string nomeFormulario)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_USUARIOS_PERMISSOES.X_ACESSO AS Acesso,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_VISUALIZAR AS Visualizar,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_EXCLUIR AS Excluir,");
            sql.AppendLine("    TBL_USUARIOS_PERMISSOES.X_ALTERAR AS Alterar,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_INCLUIR AS Incluir,");
            sql.AppendLine("	TBL_FORMULARIOS.DS_NOMEFORM AS NomeFormulario,");
            sql.AppendLine("    TBL_USUARIOS_PERMISSOES.CD_CODUSUARIO AS Codigocodusuario,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_OCULTA_PESQUISA AS OcultarPesquisa,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_METODO AS Metodo,");
            sql.AppendLine("    TBL_USUARIOS_PERMISSOES.CD_CAMPO AS CodigoCampo,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.X_HABILITA_CAMPOS AS HabilitaCampos,");
            sql.AppendLine("	TBL_FORMULARIOS.CD_MODULO AS CodigoModulo,");
            sql.AppendLine("    TBL_FORMULARIOS.DS_FORMULARIO AS TituloFormulario,");
            sql.AppendLine("	TBL_USUARIOS.CD_GRUPO AS CodigoGrupo,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.NR_DIAS_ALTERAR_DADOS AS DiasAlterarDados,");
            sql.AppendLine("    TBL_USUARIOS_PERMISSOES.DS_CAMPO_ORDENAR AS CampoOrdenar,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("	TBL_USUARIOS_PERMISSOES.CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("    TBL_USUARIOS_PERMISSOES.CD_FORMULARIO AS CodigoFormulario");
            sql.AppendLine("FROM TBL_USUARIOS");
            // WITH (NOLOCK) reads without taking shared locks, so uncommitted rows can be seen.
            sql.AppendLine("INNER JOIN TBL_USUARIOS_PERMISSOES WITH (NOLOCK) ON TBL_USUARIOS.CD_CODUSUARIO = TBL_USUARIOS_PERMISSOES.CD_CODUSUARIO");
            // The WHERE condition on TBL_USUARIOS_PERMISSOES.CD_CODUSUARIO drops form rows that
            // have no permission row, so only forms with a permission for this user come back.
            sql.AppendLine("RIGHT OUTER JOIN TBL_FORMULARIOS WITH (NOLOCK) ON TBL_USUARIOS_PERMISSOES.CD_FORMULARIO = TBL_FORMULARIOS.CD_FORMULARIO");
            // The form name has its single quotes doubled; a null name is compared as an empty
            // string.
            sql.AppendLine("WHERE DS_NOMEFORM = '" + nomeFormulario?.Replace("'", "''") + "'");
            sql.AppendLine($"    AND TBL_USUARIOS_PERMISSOES.CD_CODUSUARIO = {codigoUsuario}");

            return bcd.BuscarPorQuery<DadosUsuarioPermissao>(sql.ToString());
        }
    }
}
