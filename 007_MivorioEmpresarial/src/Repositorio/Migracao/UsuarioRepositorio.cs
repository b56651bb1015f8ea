/*
 * Migrates users, their e-mail settings and their branch access from the legacy tables into
 * Usuario, UsuarioEmail and UsuarioEmpresaFilial. Each method runs one MERGE batch through the
 * RepositorioBase created in the constructor and returns the instance, so the calls can be
 * chained. MigrarUsuarioEmail inserts only for users already present in Usuario, so for those
 * inserts to happen MigrarUsuario must run first. Usuario keeps legacy codes as identity values,
 * while the other two tables match on their foreign-key columns and need no IDENTITY_INSERT.
 * Dispose releases the shared repository.
 */
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Dapper;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Dominio.Entidades.Migracao.Permissao;

namespace Mivorio.Empresarial.Repositorio.Migracao
{
    public class UsuarioRepositorio
    {
        private RepositorioBase _repositorio;

        public UsuarioRepositorio()
        {
            _repositorio = new RepositorioBase();
        }

        public UsuarioRepositorio MigrarUsuario()
        {
            // IDENTITY_INSERT ON lets CD_CodUsuario be written into Usuario.Id. The batch turns it
            // OFF at the end, since only one table per session can have it on.
            var SQL = new StringBuilder("SET IDENTITY_INSERT Usuario ON; ");
            SQL.Append("MERGE Usuario AS destino ");
            SQL.Append("USING TBL_Usuarios AS origem ");
            SQL.Append("ON(destino.Id = origem.CD_CodUsuario) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(Id, Usuario, Senha, GrupoId, DepartamentoId, UsuarioSupervisorId, EntidadeVendedorId, isAdministrador, IsValidacaoTimeSheet, isAtivo, UsuarioCadastroId, UsuarioAtualizacaoId, ");
            // The legacy login and password columns map straight to Usuario and Senha, and
            // CD_ENTIDADE becomes EntidadeVendedorId. The UPDATE branch repeats the same mapping
            // so matched and new rows agree.
            SQL.Append("DataCadastro, DataAtualizacao) VALUES(origem.CD_CODUSUARIO, origem.DS_LOGIN, origem.DS_SENHA, origem.CD_GRUPO, origem.CD_DEPARTAMENTO, origem.CD_SUPERVISOR, origem.CD_ENTIDADE, origem.X_ADMINISTRADOR, ");
            SQL.Append("origem.X_VALIDAR_LANCAMENTO_TIME_SHEET, origem.X_ATIVO, origem.CD_USUARIO, origem.CD_USUARIOAT, origem.DT_CADASTRO, origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.Usuario = origem.DS_LOGIN, destino.Senha = origem.DS_SENHA, destino.GrupoId = origem.CD_GRUPO,  ");
            SQL.Append("destino.DepartamentoId = origem.CD_DEPARTAMENTO, destino.UsuarioSupervisorId = origem.CD_SUPERVISOR, destino.EntidadeVendedorId = origem.CD_ENTIDADE,  ");
            SQL.Append("destino.isAdministrador = origem.X_ADMINISTRADOR, destino.isValidacaoTimeSheet = origem.X_VALIDAR_LANCAMENTO_TIME_SHEET, destino.IsAtivo = origem.X_ATIVO, ");
            SQL.Append("destino.UsuarioCadastroId = origem.CD_USUARIO, destino.UsuarioAtualizacaoId = origem.CD_USUARIOAT,	destino.DataCadastro = origem.DT_CADASTRO, destino.DataAtualizacao = origem.DT_ATUALIZACAO ");
            // The extra condition narrows deletion. Destination users missing from the source are
            // removed only when their Usuario does not match this LIKE pattern, so matching users
            // survive the mirror.
            SQL.Append("WHEN NOT MATCHED BY SOURCE and destino.Usuario NOT LIKE '%Diesel%' ");
            SQL.Append("THEN DELETE; ");
            SQL.Append("SET IDENTITY_INSERT Usuario OFF ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public UsuarioRepositorio MigrarUsuarioEmail()
        {
            var SQL = new StringBuilder("MERGE UsuarioEmail AS destino  ");
            SQL.Append("USING TBL_USUARIOS AS origem  ");
            SQL.Append("ON(destino.UsuarioId = origem.CD_CodUsuario)  ");
            // A new e-mail row is inserted only when Usuario already has that Id. For example, a
            // source user 15 with no Usuario row 15 is skipped and is retried on the next run.
            SQL.Append("WHEN NOT MATCHED BY TARGET AND(select count(*) from Usuario where Id = origem.CD_CodUsuario) > 0  ");
            SQL.Append("THEN INSERT(UsuarioId, ConfiguracaoEmailId, Email, Senha, Cabecalho, Rodape, UsuarioCadastroId, UsuarioAtualizacaoId, DataCadastro, DataAtualizacao)  ");
            SQL.Append("VALUES(origem.CD_CODUSUARIO, origem.CD_CONFIGURACAO_EMAIL, origem.DS_EMAIL, origem.DS_SENHA, origem.DS_CABECALHO_EMAIL, origem.DS_RODAPE_EMAIL, origem.CD_USUARIO,  ");
            SQL.Append("origem.CD_USUARIOAT, origem.DT_CADASTRO, origem.DT_ATUALIZACAO)  ");
            SQL.Append("WHEN MATCHED  ");
            // UsuarioId is also the match key, so assigning it here leaves it unchanged. The
            // remaining columns carry the actual update.
            SQL.Append("THEN UPDATE SET destino.UsuarioId = origem.CD_CodUsuario, destino.ConfiguracaoEmailId = origem.CD_CONFIGURACAO_EMAIL, destino.Email = origem.DS_EMAIL, destino.Senha = origem.DS_SENHA,   ");
            SQL.Append("destino.Cabecalho = origem.DS_CABECALHO_EMAIL, destino.Rodape = origem.DS_RODAPE_EMAIL, destino.UsuarioCadastroId = origem.CD_USUARIO, destino.UsuarioAtualizacaoId = origem.CD_USUARIOAT,   ");
            SQL.Append("destino.DataCadastro = origem.DT_CADASTRO, destino.DataAtualizacao = origem.DT_ATUALIZACAO  ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE  ");
            SQL.Append("THEN DELETE;  ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public UsuarioRepositorio MigrarUsuarioEmpresaFilial()
        {
            var SQL = new StringBuilder("MERGE UsuarioEmpresaFilial AS destino ");
            SQL.Append("USING TBL_USUARIOS_ACESSOS_FILIAIS AS origem  ");
            // Rows match on the full user, company and branch triple. The UPDATE branch therefore
            // rewrites identical values, so in effect this MERGE only inserts new triples and
            // deletes vanished ones.
            SQL.Append("ON(destino.Usuarioid = origem.CD_USUARIO and destino.Empresaid = origem.CD_Empresa and destino.Filialid = origem.CD_FILIAL) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(Usuarioid, Empresaid, Filialid) ");
            SQL.Append("VALUES(origem.CD_USUARIO, origem.CD_Empresa, origem.CD_FILIAL) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.Usuarioid = origem.CD_USUARIO, destino.Empresaid = origem.CD_Empresa, destino.Filialid = origem.CD_FILIAL ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            // Any access triple not present in TBL_USUARIOS_ACESSOS_FILIAIS is removed, so revoked
            // branch access disappears here as well.
            SQL.Append("THEN DELETE; ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
    }
}
