/*
 * Migrates companies and their branches from the legacy TBL_EMPRESAS and TBL_EMPRESAS_FILIAIS
 * tables into Empresa and EmpresaFilial. Each method runs one self-contained MERGE batch that
 * mirrors its source table, keeping the legacy codes as identity values. Both methods share the
 * RepositorioBase created in the constructor and return the instance, so they can be chained.
 * Nothing in this class enforces calling MigrarEmpresa before MigrarEmpresaFilial, even though
 * EmpresaFilial rows carry an empresaid. Dispose releases the shared repository.
 */
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;

namespace Mivorio.Empresarial.Repositorio.Migracao
{
    public class EmpresaRepositorio
    {
        private RepositorioBase _repositorio;

        public EmpresaRepositorio()
        {
            _repositorio = new RepositorioBase();
        }
        
        public EmpresaRepositorio MigrarEmpresa()
        {
            // Explicit Id values from CD_Empresa can only be inserted into the identity column
            // while IDENTITY_INSERT is ON for Empresa. It is switched OFF at the end because only
            // one table per session may have it on.
            var SQL = new StringBuilder("SET IDENTITY_INSERT Empresa ON ");
            SQL.Append("MERGE Empresa AS destino  ");
            SQL.Append("USING TBL_EMPRESAS AS origem ");
            SQL.Append("ON(destino.Id = origem.CD_Empresa) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(id, Descricao, RegimeTributario, RamoAtividade, IsAtivo, UsuarioCadastroId, UsuarioAtualizacaoId, DataCadastro, DataAtualizacao) ");
            // The legacy codes map to renamed columns: NR_REGIME_TRIBUTACAO to RegimeTributario,
            // NR_TIPO_EMPRESA to RamoAtividade and X_ATIVA to IsAtivo. The INSERT and UPDATE
            // branches must list the same mapping, or matched and new rows would diverge.
            SQL.Append("VALUES(origem.CD_EMPRESA, origem.DS_EMPRESA, origem.NR_REGIME_TRIBUTACAO, origem.NR_TIPO_EMPRESA, origem.X_ATIVA, origem.CD_USUARIO, origem.CD_USUARIOAT, ");
            SQL.Append("origem.DT_CADASTRO, origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.Descricao = origem.DS_EMPRESA, destino.RegimeTributario = origem.NR_REGIME_TRIBUTACAO, destino.RamoAtividade = origem.NR_TIPO_EMPRESA,  ");
            SQL.Append("destino.IsAtivo = origem.X_ATIVA, destino.UsuarioCadastroId = origem.CD_USUARIO, destino.UsuarioAtualizacaoId = origem.CD_USUARIOAT,  ");
            SQL.Append("destino.DataCadastro = origem.DT_CADASTRO, destino.DataAtualizacao = origem.DT_ATUALIZACAO ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            // Any Empresa row whose Id has no CD_Empresa in TBL_EMPRESAS is deleted, so companies
            // removed from the source disappear here too.
            SQL.Append("THEN DELETE; ");
            SQL.Append("SET IDENTITY_INSERT Empresa OFF ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public EmpresaRepositorio MigrarEmpresaFilial()
        {
            // The same IDENTITY_INSERT bracket applies to EmpresaFilial. It must be turned OFF
            // before any other table's IDENTITY_INSERT can be turned ON in the same session.
            var SQL = new StringBuilder("SET IDENTITY_INSERT EmpresaFilial ON ");
            SQL.Append("MERGE EmpresaFilial AS destino  ");
            SQL.Append("USING TBL_EMPRESAS_FILIAIS AS origem  ");
            // Branches match on CD_FILIAL alone, not on the company plus branch pair. A branch
            // code moved to another company in the source is therefore updated in place, with its
            // new empresaid.
            SQL.Append("ON(destino.Id = origem.CD_FILIAL) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(id, empresaid, entidadeid, descricao, isativo, usuariocadastroid, usuarioatualizacaoid, datacadastro, dataatualizacao) ");
            SQL.Append("VALUES(origem.CD_FILIAL, origem.CD_EMPRESA, origem.CD_ENTIDADE, origem.DS_FILIAL, origem.X_ATIVA, origem.CD_USUARIO, origem.CD_USUARIOAT, origem.DT_CADASTRO, ");
            SQL.Append("origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.empresaid = origem.CD_Empresa, destino.entidadeid = origem.CD_Entidade, destino.descricao = origem.DS_Filial,  ");
            SQL.Append("destino.isativo = origem.X_Ativa, destino.usuariocadastroid = origem.CD_Usuario, destino.usuarioatualizacaoid = origem.CD_UsuarioAt,  ");
            SQL.Append("destino.datacadastro = origem.DT_Cadastro, destino.dataatualizacao = origem.DT_Atualizacao ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            SQL.Append("THEN DELETE; ");
            SQL.Append("SET IDENTITY_INSERT EmpresaFilial OFF ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
       }
}
