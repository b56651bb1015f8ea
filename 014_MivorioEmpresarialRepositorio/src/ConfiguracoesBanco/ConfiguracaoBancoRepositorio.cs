/*
 * Reads SQL Server instance and session information (full-text availability, server clock, a
 * session's client address, the session date format, active process counts from
 * master.dbo.sysprocesses) and app settings from TBL_CONFIGURACOES_SERVER_APP. Every method builds
 * a SQL string and hands it to the injected IRepositorioBase, which runs it and maps the result to
 * the requested type. The class holds no state besides that dependency. The name parameters of the
 * count methods pass through EscaparTexto before being placed in quoted literals. The date format
 * read by BuscarBancoConfiguracaoFormatoData is the kind of value
 * BuscarInformacoesInstanciaConexaoBancoDados takes as formatoData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.ConfiguracoesBanco;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesBanco
{
    public class ConfiguracaoBancoRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public ConfiguracaoBancoRepositorio(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        /// <summary>
        /// Returns true when SQL Server reports full-text search as installed. The CASE turns the
        /// property into 1 or 0 so it converts to bool.
        /// </summary>
        public bool BuscarConfiguracaoTextoExtensoBancoDados()
        {
            return _respositorioBase.BuscarPorQuery<bool>(
                "SELECT CASE WHEN 1 = FULLTEXTSERVICEPROPERTY('ISFULLTEXTINSTALLED') THEN 1 ELSE 0 END AS X_HABILITADO");
        }

        /// <summary>
        /// Reads NR_SEGUNDOS with no filter, so the value comes from whatever row the settings
        /// table holds.
        /// </summary>
        public int BuscarSegundosServidor()
        {
            return _respositorioBase.BuscarPorQuery<int>("SELECT NR_SEGUNDOS from TBL_CONFIGURACOES_SERVER_APP");
        }

        public string BuscarEnderecoIp(int codigoSessao)
        {
            // The int session id is formatted straight into the query. For example, 57 gives
            // SESSION_ID = 57.
            return _respositorioBase.BuscarPorQuery<string>(string.Format(
                "SELECT CLIENT_NET_ADDRESS from SYS.DM_EXEC_CONNECTIONS WHERE SESSION_ID = {0}",
                codigoSessao));
        }

        public string BuscarBancoConfiguracaoFormatoData()
        {
            // Reads the current session's (@@SPID) date_format. The cross join with the single
            // current-database row keeps the result to one row.
            var query = new StringBuilder();
            query.AppendLine("SELECT date_format as FormatoData");
            query.AppendLine("FROM   sys.dm_exec_sessions AS s CROSS JOIN sys.databases AS d");
            query.AppendLine("WHERE  session_id = @@SPID AND  d.database_id = DB_ID();");

            return _respositorioBase.BuscarPorQuery<string>(query.ToString());
        }

        public SpIdConfiguracoes BuscarInformacoesInstanciaConexaoBancoDados(string formatoData, string filtro)
        {
            var query = new StringBuilder();
            // An extra login_time column, converted with style 13 into 24 characters, is added
            // only when formatoData is exactly dmy. DataLogin always carries the raw value.
            query.AppendLine("SELECT spid as Spid, hostname AS Host, " +
                             (formatoData == "dmy" ? "CONVERT(CHAR(24), login_time, 13) AS login_time, " : string.Empty) +
                             " login_time AS DataLogin ");
            query.AppendLine("FROM MASTER.DBO.SYSPROCESSES P JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID ");
            // filtro is appended as-is after the FROM line, so it supplies any WHERE clause. An
            // empty string selects every process row.
            query.AppendLine(filtro);
            return _respositorioBase.BuscarPorQuery<SpIdConfiguracoes>(query.ToString());
        }

        public DateTime BuscarDataServidor()
        {
            // Uses the database server's clock, not the local machine's.
            return _respositorioBase.BuscarPorQuery<DateTime>("select GETDATE() AS DT_SERVIDOR");
        }

        public int BuscarQuantidadeProgramasAbertoBancoDeDados(string nomePrograma, string nomeBanco)
        {
            var query = new StringBuilder();
            // Counts session rows with a non-null HOSTNAME whose database and program name match
            // exactly. Unlike the methods below, it counts sessions, not distinct host processes.
            query.AppendLine("SELECT ISNULL(COUNT(HOSTNAME),0) AS HOSTNAME");
            query.AppendLine("FROM MASTER.DBO.SYSPROCESSES P ");
            query.AppendLine("JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID");
            query.AppendLine("WHERE D.NAME ='" + EscaparTexto(nomeBanco) + "' AND");
            query.AppendLine("      PROGRAM_NAME='" + EscaparTexto(nomePrograma) + "'");

            return _respositorioBase.BuscarPorQuery<int>(query.ToString());
        }

        public List<ConfiguracaoPersonalizacao> BuscarConfiguracaoPersonalizacao()
        {
            return _respositorioBase.BuscarTodosPorQueryGerador<ConfiguracaoPersonalizacao>(string.Empty).ToList();
        }

        public int BuscarQuantidadeAcessosSistemasMivorio(string nomeBanco)
        {
            var query = new StringBuilder();

            // Counts distinct host processes per program whose lowercased name contains mivorio or
            // pdv but not .exe, then sums the groups. COALESCE gives 0 when no group exists. For
            // example, two programs with 3 and 2 processes give 5.
            query.AppendLine("SELECT COALESCE(SUM(DADOS.TOTAL), 0)");
            query.AppendLine("FROM (SELECT ISNULL(COUNT(DISTINCT HOSTPROCESS),0) AS TOTAL,PROGRAM_NAME");
            query.AppendLine("      FROM MASTER.DBO.SYSPROCESSES P ");
            query.AppendLine("      JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID ");
            query.AppendLine("      WHERE D.NAME = '" + EscaparTexto(nomeBanco) + "' AND ");
            query.AppendLine(
                "            (LOWER(PROGRAM_NAME) LIKE '%mivorio%' or LOWER(PROGRAM_NAME) LIKE '%pdv%') AND LOWER(PROGRAM_NAME) NOT LIKE '%.exe%'");
            query.AppendLine("      GROUP BY PROGRAM_NAME) as DADOS");


            return _respositorioBase.BuscarPorQuery<int>(query.ToString());
        }

        public string BuscarVersaoBanco()
        {
            var query = new StringBuilder();
            // Reads from the same unfiltered settings table as BuscarSegundosServidor.
            query.AppendLine("SELECT DS_VERSAO");
            query.AppendLine("FROM TBL_CONFIGURACOES_SERVER_APP");

            return _respositorioBase.BuscarPorQuery<string>(query.ToString());
        }

        public int BuscarQuantidadeConexoesPrograma(string nomePrograma)
        {
            var query = new StringBuilder();
            // TOTAL is the first column, and the query yields one row per matching program name.
            // The database name comes from the current connection, with both sides lowercased so
            // the match ignores case.
            query.AppendLine("SELECT ISNULL(COUNT(DISTINCT HOSTPROCESS),0) AS TOTAL, ");
            query.AppendLine("       PROGRAM_NAME ");
            query.AppendLine("FROM MASTER.DBO.SYSPROCESSES P ");
            query.AppendLine("JOIN MASTER.DBO.SYSDATABASES D ON P.DBID = D.DBID AND");
            query.AppendLine("                             lower(D.Name) = '" +
                             _respositorioBase.ConexaoBanco.Database.ToLower() + "' ");
            // nomePrograma is matched as a substring, so it counts any program name that contains
            // it.
            query.AppendLine("WHERE LOWER(PROGRAM_NAME) LIKE Lower('%" + EscaparTexto(nomePrograma) + "%' )");
            query.AppendLine("GROUP BY PROGRAM_NAME");

            return _respositorioBase.BuscarPorQuery<int>(query.ToString());
        }

        private static string EscaparTexto(string valor)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal. For
            // example, a'b becomes a''b. Null returns null.
            return valor?.Replace("'", "''");
        }
    }
}
