/*
 * Helpers for the integrations: a daily text log under the application folder, SQL builders,
 * decimal and date formatting for SQL text, and UtilitariosBusca, which IntegracaoModel uses to
 * turn the business company and branch into the tax-side codes and to find the tax database
 * connection. The searches embed their values in the SQL text with string.Format and run through
 * the DBO repository created with no arguments.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using Entities = Mivorio.Empresarial.Entities;
using CTe = Mivorio.Empresarial.DBO;
using Mivorio.Mapper;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Security.Principal;
using nMivorio.IntegracaoContabil;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class Log
    {
        public static void GravarLog(string descricaoErro)
        {
            // Writes to a Logs folder under the application base directory, one file per day named
            // from the short date with slashes turned into underscores; each line starts with a
            // 12-hour time and an AM/PM marker.
            string caminho = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";
            string nomeArquivo = "logIntegracao" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".txt";

            string log = "[" + DateTime.Now.ToString("h:mm:ss tt") + "] " + descricaoErro;

            if (!Directory.Exists(caminho))
            {
                // Created on first use; File.AppendAllText then creates the day's file or appends
                // to it.
                Directory.CreateDirectory(caminho);
            }
            File.AppendAllText(caminho + nomeArquivo, log + Environment.NewLine);
        }
    }

    public static class Pesquisas
    {
        /// <summary>
        /// Builds the query for the city with the given RAIS code; the code is written straight
        /// into the SQL text.
        /// </summary>
        public static string RetornarSQLBuscaCodigoCidade(int codigoRais)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("SELECT CD_CIDADE");
            strSql.AppendLine("FROM TBL_ENDERECO_CIDADES");
            strSql.AppendLine(string.Format ("WHERE CD_RAIS = {0}", codigoRais));

            return strSql.ToString();
        }
    }

    public static class Utilitarios
    {
        public static string FormatarValorBanco(decimal valor)
        {
            // With a comma decimal separator, e.g. 1234,56, dots are dropped and the comma becomes
            // a dot, giving 1234.56 for the database.
            return valor.ToString().Replace(".", "").Replace(",", ".");
        }

        /// <summary>
        /// Extension method: with suprimirHora only the date part is written; otherwise the
        /// sortable "s" pattern has its T replaced by a space, giving the date followed by
        /// HH:mm:ss.
        /// </summary>
        public static string FormatarDataFirebird(this DateTime data, bool suprimirHora = false)
        {
            if (suprimirHora)
            {
                return data.Date.ToString("yyy-MM-dd");
            }
            else
            {
                return data.ToString("s").Replace("T", " ");
            }  
        }
    }

    public class UtilitariosBusca
    {
        private int _codigoEmpresa;
        private int _codigoFilial;

        public UtilitariosBusca(int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// A given connection code selects that row directly; without one, the connection is the
        /// one the company's integration configuration points to, matched on the company only, not
        /// the branch.
        /// </summary>
        private string RetornarSqlPesquisaConexao(int? codigoConexao = null)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("SELECT CD_CONEXAO as Codigo, ");
            strSql.AppendLine("       DS_CONEXAO as Descricao, ");
            strSql.AppendLine("\t   DS_SERVIDOR as DescricaoServidor, ");
            strSql.AppendLine("\t   DS_NOME_BANCO as NomeBanco, ");
            strSql.AppendLine("\t   NR_PORTA as NumeroPorta, ");
            strSql.AppendLine("\t   DS_SENHA as Senha, ");
            strSql.AppendLine("\t   DS_USUARIO as Usuario ");
            strSql.AppendLine("FROM TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO ");

            if (codigoConexao.HasValue)
            {
                strSql.AppendLine(string.Format("WHERE CD_CONEXAO = {0}", codigoConexao.Value));
            }
            else
            {
                strSql.AppendLine("INNER JOIN TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO on TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_CONEXAO_INTEGRACAO = TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO.CD_CONEXAO AND ");
                strSql.AppendLine(string.Format("                                                   TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_EMPRESA = {0} ", _codigoEmpresa)); 
            }

            return strSql.ToString();
        }

        /// <summary>
        /// Reads the tax-side company code from the business company and branch row of
        /// TBL_EMPRESAS_FILIAIS; BuscarCodigoFilialTributario reads the branch code from the same
        /// row.
        /// </summary>
        public int BuscarCodigoEmpresaTributario()
        {
            StringBuilder strSql = new StringBuilder();
            CTe.RepositorioBase repCTe = new CTe.RepositorioBase();
            
            strSql.AppendLine("SELECT CD_EMPRESA_MIVORIO ");
            strSql.AppendLine("FROM TBL_EMPRESAS_FILIAIS");
            strSql.AppendLine(string.Format ("WHERE CD_EMPRESA = {0} AND", _codigoEmpresa));
            strSql.AppendLine(string.Format("      CD_FILIAL = {0}", _codigoFilial));

            return repCTe.BuscarPorQuery<int>(strSql.ToString());
        }

        public int BuscarCodigoFilialTributario()
        {
            StringBuilder strSql = new StringBuilder();
            CTe.RepositorioBase repCTe = new CTe.RepositorioBase();
            
            strSql.AppendLine("SELECT CD_FILIAL_MIVORIO ");
            strSql.AppendLine("FROM TBL_EMPRESAS_FILIAIS");
            strSql.AppendLine(string.Format("WHERE CD_EMPRESA = {0} AND", _codigoEmpresa));
            strSql.AppendLine(string.Format("      CD_FILIAL = {0}", _codigoFilial));
            
            return repCTe.BuscarPorQuery<int>(strSql.ToString());
        }

        /// <summary>
        /// The row is mapped to GerenciadorFirebirdPostgreSql, from which IntegracaoModel builds
        /// the tax repository's connection string and database type.
        /// </summary>
        public CTe.GerenciadorFirebirdPostgreSql BuscarConexaoBancoFireBird(int? codigoConexao = null)
        {
            CTe.RepositorioBase repCTe = new CTe.RepositorioBase();

            return repCTe.BuscarPorQuery<CTe.GerenciadorFirebirdPostgreSql>(RetornarSqlPesquisaConexao(codigoConexao));
        }
    }
}
