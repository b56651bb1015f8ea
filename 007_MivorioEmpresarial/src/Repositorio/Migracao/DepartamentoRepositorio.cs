/*
 * Synchronizes the Departamento table with the legacy TBL_DEPARTAMENTOS through a single MERGE
 * batch that keeps the source codes as identity values. Inserts, updates and deletes happen
 * together, so the destination ends holding exactly the source's departments. The method returns
 * the instance for chaining, and Dispose releases the RepositorioBase created in the constructor.
 */
using System.Text;
using Mivorio.Empresarial.DBO;


namespace Mivorio.Empresarial.Repositorio.Migracao
{
    public class DepartamentoRepositorio
    {
        private RepositorioBase _repositorio;

        public DepartamentoRepositorio()
        {
            _repositorio = new RepositorioBase();
        }

        public DepartamentoRepositorio MigrarDepartamento()
        {
            var SQL = new StringBuilder("SET IDENTITY_INSERT Departamento ON ");
            SQL.Append("MERGE Departamento AS destino  ");
            SQL.Append("USING TBL_DEPARTAMENTOS AS origem ");
            // Rows are paired by code. For example, a source row with CD_Departamento 7 overwrites
            // destination Id 7, or is inserted as Id 7 when no such row exists.
            SQL.Append("ON(destino.Id = origem.CD_Departamento) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(id, Descricao, UsuarioCadastroId, UsuarioAtualizacaoId, DataCadastro, DataAtualizacao) ");
            SQL.Append("VALUES(origem.CD_DEPARTAMENTO, origem.DS_DEPARTAMENTO, origem.CD_USUARIO, origem.CD_USUARIOAT, origem.DT_CADASTRO, origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.descricao = origem.DS_Departamento, destino.UsuarioCadastroId = origem.CD_USUARIO, destino.UsuarioAtualizacaoId = origem.CD_USUARIOAT,  ");
            SQL.Append("destino.DataCadastro = origem.DT_CADASTRO, destino.DataAtualizacao = origem.DT_ATUALIZACAO ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            SQL.Append("THEN DELETE;  ");
            SQL.Append("SET IDENTITY_INSERT Departamento OFF ");
            _repositorio.Query(SQL.ToString());

            return this;
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
    }
}
