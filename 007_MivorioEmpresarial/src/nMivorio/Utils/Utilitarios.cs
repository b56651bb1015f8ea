using System.Text;

namespace nMivorio.Utils
{
    /// <summary>
    /// SQL Server helpers shared by the reports that read a global temporary table (##NOME).
    /// </summary>
    public static class Utilitarios
    {
        /// <summary>
        /// Drops the global temporary table when it exists; unless it is only being removed, creates
        /// it again with the given column list and fills it with the rows of the query.
        /// </summary>
        public static string GerarSqlGeriadorTabelaTemporariaGlobal(string nomeTabela, bool removerTabela, string campos, string query)
        {
            var sql = new StringBuilder();
            sql.AppendLine($"IF(OBJECT_ID('tempdb..##{nomeTabela}') IS NOT NULL) BEGIN DROP TABLE ##{nomeTabela} END ");

            if (!removerTabela)
            {
                sql.AppendLine($"CREATE TABLE ##{nomeTabela} ({campos})");
                sql.AppendLine($"INSERT INTO ##{nomeTabela}");
                sql.AppendLine(query);
            }

            return sql.ToString();
        }
    }
}
