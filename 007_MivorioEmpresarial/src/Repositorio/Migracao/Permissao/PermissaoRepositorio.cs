/*
 * Reads UsuarioPermissao rows for a user, choosing between group-based and user-only permissions
 * by whether a group id is given. The WHERE clause is composed from the integer arguments with
 * string.Format, and the rows are returned through RepositorioBase.BuscarTodosPorQuery.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Dapper;
using Mivorio.Empresarial.Dominio.Entidades.Migracao.Permissao;

namespace Mivorio.Empresarial.Repositorio.Migracao.Permissao
{
    public class PermissaoRepositorio
    {
        private RepositorioBase _repositorio;

        public PermissaoRepositorio()
        {
            _repositorio = new RepositorioBase();
        }

        public IEnumerable<UsuarioPermissao> ObterPermissoes(int usuarioID, int grupoID, int filialID, int empresaID)
        {
            var SQL = new StringBuilder("select UsuarioId, FilialId, GrupoId, Formulario, Modulo, IsAcesso, IsIncluir, IsAlterar, IsExcluir, UsuarioCadastroId, UsuarioAtualizacaoId, DataCadastro, DataAtualizacao ");
            SQL.Append("from UsuarioPermissao ");
            // With a group, three row kinds are returned. For example, with grupoID 3, filialID 2,
            // empresaID 1 and usuarioID 10, the query returns group 3 rows for filial 2 and
            // empresa 1, group 3 rows with no filial or empresa, and user 10's rows under group 3
            // with no filial or empresa.
            if (grupoID != 0)
            {
                SQL.Append(string.Format("where (FilialId = {0} and EmpresaId = {1} and GrupoID = {2} and UsuarioId is null) or (FilialId is null and EmpresaId is null and GrupoID = {3} and UsuarioId is null) or (FilialId is null and EmpresaId is null and GrupoID = {4} and UsuarioId ={5})", filialID, empresaID, grupoID, grupoID, grupoID, usuarioID));
            }
            else
            {
                // A grupoID of zero switches to user-only rows: UsuarioId matches, with both
                // FilialId and GrupoID null.
                SQL.Append(string.Format("where (UsuarioId = {0} and FilialId is null and GrupoID is null)", usuarioID));
            }
            return _repositorio.BuscarTodosPorQuery<UsuarioPermissao>(SQL.ToString());
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
    }
}
