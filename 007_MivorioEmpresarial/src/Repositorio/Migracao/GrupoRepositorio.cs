/*
 * Mirrors the legacy TBL_USUARIOS_GRUPO table into Grupo with one MERGE batch, keeping CD_GRUPO as
 * the identity value. The batch inserts missing groups, overwrites matching ones and deletes
 * groups absent from the source. The method returns the instance for chaining, and Dispose
 * releases the RepositorioBase created per instance.
 */
using System.Text;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio.Migracao
{
    public class GrupoRepositorio
    {
        private RepositorioBase _repositorio;

        public GrupoRepositorio()
        {
            _repositorio = new RepositorioBase();
        }

        public GrupoRepositorio MigrarGrupo()
        {
            // IDENTITY_INSERT ON lets the INSERT write CD_GRUPO into Grupo.Id. The closing OFF
            // frees the session setting for the next table.
            var SQL = new StringBuilder("SET IDENTITY_INSERT Grupo ON ");
            SQL.Append("MERGE Grupo AS destino  ");
            SQL.Append("USING TBL_USUARIOS_GRUPO AS origem  ");
            SQL.Append("ON(destino.Id = origem.CD_Grupo) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(id, Descricao, UsuarioCadastroId, UsuarioAtualizacaoId, DataCadastro, DataAtualizacao) ");
            SQL.Append("VALUES(origem.CD_GRUPO, origem.DS_GRUPO, origem.CD_USUARIO, origem.CD_USUARIOAT, origem.DT_CADASTRO, origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.descricao = origem.DS_GRUPO, destino.UsuarioCadastroId = origem.CD_USUARIO, destino.UsuarioAtualizacaoID = origem.CD_USUARIOAT,  ");
            SQL.Append("destino.DataCadastro = origem.DT_CADASTRO, destino.DataAtualizacao = origem.DT_ATUALIZACAO ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            // Deletion removes every Grupo row whose Id is not a CD_GRUPO in the source.
            SQL.Append("THEN DELETE; ");
            SQL.Append("SET IDENTITY_INSERT Grupo OFF ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
    }
}
