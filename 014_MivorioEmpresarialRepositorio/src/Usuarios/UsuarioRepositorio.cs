/*
 * Reads and writes user data through the bcd inherited from RepositorioBasico: user rows, e-mail
 * settings, open logins, form and group permissions, and per-user flags. Most methods build SQL
 * text by interpolating values; two pass parameter objects instead. String arguments that the code
 * quotes inside SQL literals go through EscaparTexto first. Session ids are found in SQL Server's
 * sysprocesses and ended with KILL.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Usuarios;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Usuarios
{
    public class UsuarioRepositorio : RepositorioBasico
    {
        public UsuarioRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        public Usuario ObterUsuario(int codigoUsuario)
        {
            return ObterEntidade<Usuario>(codigoUsuario);
        }

        public List<Usuario> ObterUsuariosExibemCompromisso()
        {
            // A fixed condition returns the users whose X_EXIBIR_COMPROMISSOS_OUTROS_USUARIOS flag
            // is 1.
            return bcd.BuscarTodosPorQueryGerador<Usuario>($"X_EXIBIR_COMPROMISSOS_OUTROS_USUARIOS = 1").ToList();
        }

        /// <summary>
        /// filtro reaches the generator as a raw SQL condition, so the caller must write it as
        /// valid SQL.
        /// </summary>
        public Usuario ObterUsuario(string filtro)
        {
            return ObterEntidade<Usuario>(filtro);
        }

        public object ObterUsuarioConfiguracaoEmail(int codigoConfiguracao)
        {
            // Reads TBL_CONFIGURACOES_EMAIL by configuration code, not by user. The aliases rename
            // the columns to Email, SenhaEmail and the other names.
            return bcd.BuscarPorQuery($"SELECT " +
                                                  $"DS_EMAIL AS Email, " +
                                                  $"DS_EMAIL_SENHA AS SenhaEmail, " +
                                                  $"DS_EMAIL_NOME_CONTA as NomeContaEmail, " +
                                                  $"DS_TITULO_PADRAO_NFSE AS TituloPadraoNFSE,\r\n" +
                                                  $"DS_CABECALHO_EMAIL_NFSE AS CabecalhoEmailNFSE,\r\n" +
                                                  $"DS_RODAPE_EMAIL_NFSE AS RodapeEmailNFSE\r\n" +
                                                  $"FROM " +
                                                  $"TBL_CONFIGURACOES_EMAIL " +
                                                  $"WHERE " +
                                                  $"CD_CONFIGURACAO = {codigoConfiguracao}");
        }

        public void GravarCodigoDeskManager(int codigoUsuario, int idDeskManager)
        {
            var query = new StringBuilder();
            query.AppendLine("UPDATE TBL_USUARIOS");
            // The integer id is written inside quotes, as a SQL string literal.
            query.AppendLine($"SET CD_DESKMANAGER = '{idDeskManager}'");
            query.AppendLine($"WHERE CD_CODUSUARIO = {codigoUsuario}");
            bcd.ExecutarComando(query.ToString());
        }

        /// <summary>
        /// Stores the user's e-mail together with the helpdesk id it is linked to.
        /// </summary>
        public void GravarEmailMovidesk(int codigoUsuario, string email, string codigoMovidesk)
        {
            // The values travel as command parameters, not as SQL text, so quotes in the e-mail
            // need no escaping.
            bcd.ExecutarComandoDireto(new Dapper.CommandDefinition("UPDATE TBL_USUARIOS SET DS_EMAIL = @email, DS_CODIGO_MOVIDESK = @codigoMovidesk WHERE CD_CODUSUARIO = @codigoUsuario", new { email, codigoMovidesk, codigoUsuario }));
        }

        public bool ExisteEmailCadastrado(string email)
        {
            // COUNT(*) yields one row, and FirstOrDefault gives 0 if none comes back. The result
            // is true only when at least one user has this e-mail.
            return bcd.BuscarTodosPorQuery<int>("SELECT COUNT(*) FROM TBL_USUARIOS WHERE DS_EMAIL = @email", new { email }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Returns the spids of this application's sessions in the current database, on other
        /// computers where the given user has an open login.
        /// </summary>
        public List<int> RetornarCodigosComputadorLogado(string computadorUsuarioAtual, string nomeAplicacao,string usuario)
        {
            // usuario may hold either a numeric code or a login. "42" filters on L.CD_USUARIO =
            // 42, while "admin" fails to parse and filters on U.DS_LOGIN = 'admin'.
            var parametroCdUsuario = int.TryParse(usuario, out var cdusuario);
            var filtroUsuario = parametroCdUsuario ? $" L.CD_USUARIO = {cdusuario}  " : $" U.DS_LOGIN = '{EscaparTexto(usuario)}'  ";

            // This inner query finds the host names of sessions whose spid has an open
            // TBL_USUARIOS_LOGIN row for the user, excluding computadorUsuarioAtual. It becomes
            // the IN subquery below.
            var hostName = new StringBuilder();
            hostName.AppendLine("SELECT DISTINCT HOSTNAME ");
            hostName.AppendLine("FROM MASTER.DBO.SYSPROCESSES P JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID  ");
            hostName.AppendLine("INNER JOIN TBL_USUARIOS_LOGIN L ON P.spid = L.CD_SPID  AND L.DT_LOGOUT IS NULL ");
            hostName.AppendLine("INNER JOIN TBL_USUARIOS U ON L.CD_USUARIO  = U.CD_CODUSUARIO ");
            hostName.AppendLine($"WHERE (program_name = '{EscaparTexto(nomeAplicacao)}' ");

            // Two executable names also accept an alternate program_name. The outer query repeats
            // the same alternatives, so change both together.
            if (nomeAplicacao == "nMivorioEmpresarial.exe")
            {
                hostName.AppendLine($"OR program_name = 'Mivorio Empresarial' ");
            }
            if (nomeAplicacao == "nMivorioEmpresarialCTE.exe")
            {
                hostName.AppendLine($"OR program_name = 'nMivorioEmpresarialCTE' ");
            }
            hostName.AppendLine(") ");
            hostName.AppendLine("AND NAME = (DB_NAME()) ");
            hostName.AppendLine($"AND HOSTNAME != '{EscaparTexto(computadorUsuarioAtual)}' ");
            hostName.AppendLine($"AND {filtroUsuario} ");
            hostName.AppendLine($"AND L.DT_LOGOUT IS NULL ");

            // The outer query has no user filter: it returns every session of the application on
            // the matched hosts, whoever is logged in there.
            var query = new StringBuilder();
            query.AppendLine("SELECT DISTINCT spid ");
            query.AppendLine("FROM MASTER.DBO.SYSPROCESSES P JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID  ");
            query.AppendLine($"WHERE (program_name = '{EscaparTexto(nomeAplicacao)}' ");

            if (nomeAplicacao == "nMivorioEmpresarial.exe")
            {
                query.AppendLine($"OR program_name = 'Mivorio Empresarial' ");
            }
            if (nomeAplicacao == "nMivorioEmpresarialCTE.exe")
            {
                query.AppendLine($"OR program_name = 'nMivorioEmpresarialCTE' ");
            }
            query.AppendLine(") ");
            query.AppendLine("AND NAME = (DB_NAME()) ");
            query.AppendLine($"AND HOSTNAME IN ({hostName}) ");
            return bcd.BuscarTodosPorQuery<int>(query.ToString()).ToList();
        }

        public TeclasUsuario ObterTeclasConfiguracao(int codigoUsuario)
        {
            return bcd.BuscarPorQueryGerador<TeclasUsuario>($"CD_USUARIO = {codigoUsuario}");
        }

        public List<UsuarioLogin> ObterUsuariosLogados(int codigoUsuario, string nomeAplicacao)
        {
            // Only open logins count; rows with DT_LOGOUT set are skipped.
            return bcd.BuscarTodosPorQueryGerador<UsuarioLogin>($" CD_USUARIO = {codigoUsuario} AND DS_APLICATIVO = '{EscaparTexto(nomeAplicacao)}' AND DT_LOGOUT IS NULL").ToList();
        }

        public void AtualizarDataLogoutLoginUsuario(UsuarioLogin usuario, string dataLogout)
        {
            // dataLogout is inserted unquoted, so the caller supplies a complete SQL expression,
            // such as a quoted date. The row is matched by user, spid, login time in "s" format
            // (yyyy-MM-ddTHH:mm:ss) and application.
            bcd.Query($"UPDATE dbo.TBL_USUARIOS_LOGIN SET DT_LOGOUT = {dataLogout} WHERE CD_USUARIO = {usuario.CodigoUsuario} AND CD_SPID = {usuario.CodigoSpid} AND DT_LOGIN = '{usuario.DataLogin.ToString("s")}' AND DS_APLICATIVO = '{ EscaparTexto(usuario.NomeAplicacao) }'");
        }

        public void EncerrarSessaoUsuario(int codigoId)
        {
            // KILL ends the SQL Server session with this id; because the parameter is an int, only
            // a number reaches the command.
            bcd.ExecutarComando($"KILL {codigoId}");
        }

        public void RegistrarLoginUsuario(UsuarioLogin usuario)
        {
            // The value returned by InserirGerador is discarded.
            bcd.InserirGerador(usuario);
        }

        public List<DadosPermissaoFormularioUsuario> ObterFormulariosBloqueados(int codigoUsuario)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_FORMULARIOS.DS_NOMEFORM as NomeFormulario,");
            query.AppendLine("       X_ACESSO as PermissaoAcesso");
            query.AppendLine("FROM TBL_USUARIOS_PERMISSOES");
            query.AppendLine("INNER JOIN TBL_FORMULARIOS ON TBL_FORMULARIOS.CD_FORMULARIO = TBL_USUARIOS_PERMISSOES.CD_FORMULARIO");
            // No condition on X_ACESSO is applied here, so every permission row of the user comes
            // back with its flag.
            query.AppendLine($"WHERE TBL_USUARIOS_PERMISSOES.CD_CODUSUARIO = {codigoUsuario}");

            return bcd.BuscarTodosPorQuery<DadosPermissaoFormularioUsuario>(query.ToString()).ToList();
        }

        /// <summary>
        /// Has the same shape as ObterFormulariosBloqueados, but reads the permissions of the
        /// user's group, reached through TBL_USUARIOS.CD_GRUPO.
        /// </summary>
        public List<DadosPermissaoFormularioUsuario> ObterFormulariosBloqueadosGrupo(int codigoUsuario)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_FORMULARIOS.DS_NOMEFORM as NomeFormulario,");
            query.AppendLine("       TBL_USUARIOS_GRUPO_PERMISSOES.X_ACESSO as PermissaoAcesso");
            query.AppendLine("FROM TBL_USUARIOS");
            query.AppendLine("INNER JOIN TBL_USUARIOS_GRUPO ON TBL_USUARIOS_GRUPO.CD_GRUPO = TBL_USUARIOS.CD_GRUPO");
            query.AppendLine("INNER JOIN TBL_USUARIOS_GRUPO_PERMISSOES ON  TBL_USUARIOS_GRUPO_PERMISSOES.CD_GRUPO = TBL_USUARIOS_GRUPO.CD_GRUPO");
            query.AppendLine("INNER JOIN TBL_FORMULARIOS ON TBL_FORMULARIOS.CD_FORMULARIO = TBL_USUARIOS_GRUPO_PERMISSOES.CD_FORMULARIO");
            query.AppendLine($"WHERE TBL_USUARIOS.CD_CODUSUARIO = {codigoUsuario} ");

            return bcd.BuscarTodosPorQuery<DadosPermissaoFormularioUsuario>(query.ToString()).ToList();
        }

        public IPermissoes ObterPermissoesUsuario(int codigoUsuario, int? codigoGrupo, int codigoFormulario)
        {
            // A group code takes precedence: when present, only the group's row for the form is
            // returned, and user-level rows are ignored.
            if (codigoGrupo != null)
            {
                return bcd.BuscarPorQueryGerador<GrupoPermissoes>($" CD_GRUPO = {codigoGrupo} AND CD_FORMULARIO = {codigoFormulario}");
            }

            return bcd.BuscarPorQueryGerador<UsuarioPermissoes>($" CD_CODUSUARIO = {codigoUsuario} AND CD_FORMULARIO = {codigoFormulario}");
        }

        public void AtualizarCodigoIDMobile(int codigoUsuario, long? idMobile)
        {
            var query = new StringBuilder();
            query.AppendLine("UPDATE TBL_USUARIOS");

            // Null, zero and negative ids clear the column: 0 writes NULL, while 123 writes 123.
            if (idMobile == null || idMobile <= 0)
            {
                query.AppendLine("SET CD_ID_MOBILE = NULL ");
            }
            else
            {
                query.AppendLine($"SET CD_ID_MOBILE = {idMobile} ");
            }
            
            query.AppendLine($"WHERE CD_CODUSUARIO = {codigoUsuario}");
            
            bcd.ExecutarComando(query.ToString());
        }

        public void AtualizarAvisoReformaTributaria(int codigoUsuario)
        {
            bcd.ExecutarComando(RetornaSqlAtualizarAvisoReformaTributaria(codigoUsuario));
        }

        /// <summary>
        /// The int code widens to long here.
        /// </summary>
        private string RetornaSqlAtualizarAvisoReformaTributaria(long codigoUsuario)
        {
            var query = new StringBuilder()
                .AppendLine($"UPDATE TBL_USUARIOS").AppendLine($" SET X_ACEITAR_AVISO_REFORMA_TRIBUTARIA = 1")
                .AppendLine($"WHERE CD_CODUSUARIO = {codigoUsuario}")
                .ToString();
            return query;
        }

        public void AtualizarAvisoNfse(int codigoUsuario)
        {
            bcd.ExecutarComando(RetornaSqlAtualizarAvisoNfse(codigoUsuario));
        }

        private string RetornaSqlAtualizarAvisoNfse(int codigoUsuario)
        {
            var query = new StringBuilder()
                .AppendLine($"UPDATE TBL_USUARIOS").AppendLine($" SET X_AVISO_NFSE = 1")
                .AppendLine($"WHERE CD_CODUSUARIO = {codigoUsuario}")
                .ToString();
            return query;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal; for example,
        /// d'agua becomes d''agua. A null value returns null.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }
    }
}
