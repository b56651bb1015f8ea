/*
 * Runs database maintenance commands and reports the database size through the bcd member of
 * RepositorioBasico, which the constructor sets up from the given IRepositorioBase. Each method
 * sends a single SQL statement through bcd.Query or bcd.BuscarPorQuery, and the current database
 * name comes from bcd.ConexaoBanco.Database.
 */
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;

namespace Mivorio.Empresarial.Repositorio.BancoDados
{
    public class BancoDadosRepositorio : RepositorioBasico
    {
        public BancoDadosRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase) {}

        public void ExecutarBackup(string caminho)
        {
            // The path is wrapped in single quotes with each quote doubled, so C:\a'b becomes
            // 'C:\a''b'. A null path becomes the empty literal ''.
            bcd.Query("EXEC BACKUP_AUTOMATICO " + "'" + bcd.ConexaoBanco.Database + "'" + ", " + "'" + caminho?.Replace("'", "''") + "'");
        }

        public void ExecutarAjustShrink()
        {
            bcd.Query("DBCC SHRINKDATABASE(" + bcd.ConexaoBanco.Database + ")");
        }

        public void ExecutarAjusteIndices()
        {
            bcd.Query("EXEC AJUSTEINDICEESTATISTICAS");
        }

        public DadosTamanhoBanco ObterTamanhoBanco()
        {
            return bcd.BuscarPorQuery<DadosTamanhoBanco>(RetornSqlTamanhoBanco());
        }

        public string RetornSqlTamanhoBanco()
        {
            // sys.database_files reports size in 8 KB pages, so 131072 pages give 131072 * 8 /
            // 1024 / 1024 = 1.00 GB. Each file is rounded to two decimals before the SUM, and '
            // GB' is appended to the text.
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("    CONCAT(CAST(SUM(")
                .AppendLine("        CAST( (size * 8.0/1024) / 1024 AS DECIMAL(15,2) )")
                .AppendLine("    ) AS VARCHAR(20)),' GB') AS TamanhoBanco,")
                .AppendLine("    SERVERPROPERTY ( 'Edition') AS Versao")
                .AppendLine("FROM sys.database_files")
                .ToString();
        }
    }
}
