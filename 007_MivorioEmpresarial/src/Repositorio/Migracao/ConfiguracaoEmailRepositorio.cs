/*
 * Copies the legacy TBL_CONFIGURACOES_EMAIL table into ConfiguracaoEmail with one T-SQL MERGE
 * batch, run through a RepositorioBase that each instance creates in its constructor. The source
 * key becomes the destination Id, so after the batch the target mirrors the source. Missing rows
 * are inserted, matching rows are overwritten column by column, and rows absent from the source
 * are deleted. MigrarConfiguracaoEmail returns the same instance so calls can be chained, and
 * Dispose releases the RepositorioBase.
 */
using System.Linq;
using System.Text;
using Dapper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using static Dapper.SqlMapper;

namespace Mivorio.Empresarial.Repositorio.Migracao
{
    public class ConfiguracaoEmailRepositorio
    {
        private RepositorioBase _repositorio;

        public ConfiguracaoEmailRepositorio()
        {
            _repositorio = new RepositorioBase();
        }

        public ConfiguracaoEmailRepositorio MigrarConfiguracaoEmail()
        {
            // IDENTITY_INSERT must be ON so the INSERT branch can write origem.CD_CONFIGURACAO
            // into the identity column Id. SQL Server allows it on only one table per session, so
            // the batch turns it OFF again at the end.
            var SQL = new StringBuilder("SET IDENTITY_INSERT ConfiguracaoEmail ON ");
            SQL.Append("MERGE ConfiguracaoEmail AS destino ");
            SQL.Append("USING TBL_CONFIGURACOES_EMAIL AS origem ");
            SQL.Append("ON(destino.Id = origem.CD_CONFIGURACAO) ");
            SQL.Append("WHEN NOT MATCHED BY TARGET ");
            SQL.Append("THEN INSERT(id, descricao, empresaid, filialid, smtp, porta, ssl, usuariocadastroid, usuarioatualizacaoid, datacadastro, dataatualizacao) ");
            SQL.Append("VALUES(origem.CD_CONFIGURACAO, origem.DS_CONFIGURACAO, origem.CD_EMPRESA, origem.CD_FILIAL, origem.DS_SMTP, origem.NR_PORTA, origem.X_SSL, origem.CD_USUARIO, origem.CD_USUARIOAT, origem.DT_CADASTRO, ");
            SQL.Append("origem.DT_ATUALIZACAO) ");
            SQL.Append("WHEN MATCHED ");
            SQL.Append("THEN UPDATE SET destino.descricao = origem.DS_CONFIGURACAO, destino.empresaid = origem.CD_EMPRESA, destino.filialId = origem.CD_FILIAL, ");
            SQL.Append("destino.smtp = origem.DS_SMTP, destino.porta = origem.NR_PORTA, destino.ssl = origem.X_SSL, destino.usuariocadastroid = origem.CD_Usuario, destino.usuarioatualizacaoid = origem.CD_UsuarioAt, ");
            SQL.Append("destino.datacadastro = origem.DT_Cadastro, destino.dataatualizacao = origem.DT_Atualizacao ");
            SQL.Append("WHEN NOT MATCHED BY SOURCE ");
            // SQL Server requires the semicolon that ends a MERGE statement; without it the
            // following SET would not parse as a separate statement.
            SQL.Append("THEN DELETE; ");
            SQL.Append("SET IDENTITY_INSERT ConfiguracaoEmail OFF ");

            _repositorio.Query(SQL.ToString());

            return this;
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }
    }
}
