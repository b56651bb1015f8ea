/*
 * Stores an MD5 integrity value in a dedicated column of database tables and reports rows whose
 * stored value no longer matches their data. It also scans the SQL Server transaction log to
 * record daily audit evidence. An instance opens a recordset in its constructor, and
 * CriptografarDados then rewrites the hash of each row in it, adding the column first if the table
 * lacks it. VerificarAlteracoesTabela recomputes the hashes read-only and returns the key of each
 * mismatching row. VerificarIntegridadeDados reads today's committed inserts and deletes from the
 * log and turns each into a TBL_AUDITORIA_DIARIA row flagged with X_EVIDENCIA = 1. It then reports
 * whether the given date range holds no such flagged row.
 */
using RepositorioBase = Mivorio.Empresarial.Repositorio.RepositorioBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.RegistrosPAF;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Servico;
using ADODB;
using Mivorio.Empresarial.DBO;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;

namespace Mivorio.Empresarial
{
    public class CriptografiaRegistrosPaf
    {
        /// <summary>
        /// Connection supplied by the caller through the constructor; the recordset is opened on
        /// it, but the ALTER TABLE in CriarCampoMD5 goes through a separate RepositorioBase
        /// instance.
        /// </summary>
        private readonly ADODB.Connection _conexao;
        /// <summary>
        /// Full SELECT to run instead of the generated one; an empty string means "build it from
        /// the table name and filter".
        /// </summary>
        private readonly string _sqlPesquisa;
        /// <summary>
        /// Raw SQL predicate placed verbatim after WHERE by PesquisarDados, so it must be a
        /// complete condition.
        /// </summary>
        private readonly string _filtroPesquisa;
        private readonly string _nomeTabelaDados;
        /// <summary>
        /// Single recordset shared by PesquisarDados, VerificarEstruturaTabela and
        /// CriptografarDados; it is closed and reopened when the MD5 column has just been added.
        /// </summary>
        private readonly ADODB.Recordset _tabelaDados = new ADODB.Recordset();
        /// <summary>
        /// Column that holds the hash; it is excluded from the hashed values so that writing the
        /// hash back does not change the next computed hash.
        /// </summary>
        private const string _nomeCampoMD5 = "DS_MD5_INTEGRIDADE";
        /// <summary>
        /// Passed as the second argument to every Criptografia.GerarCodigoMD5 call, so all stored
        /// and recomputed hashes use the same value.
        /// </summary>
        private const string _gap = "GAP_PLACEHOLDER";

        /// <summary>
        /// Maps each audited table to the date column used to date its log entries; indexing with
        /// an unlisted table name throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> ObterFiltroColunaData { get; } = new Dictionary<string, string>()
        {
            {"TBL_PDV_IMPRESSORAS", "DT_CADASTRO"},
            {"TBL_MATERIAIS", "DT_CADASTRO"},
            {"TBL_MATERIAIS_ESTOQUE", "DT_CADASTRO"},
            {"TBL_ORCAMENTOS", "DT_EMISSAO"},
            {"TBL_ORCAMENTOS_ITENS", "DT_EMISSAO"},
            {"TBL_ORCAMENTOS_SERVICOS", "DT_EMISSAO"},
            {"TBL_ORDEM_SERVICO", "DT_EMISSAO"},
            {"TBL_ORDEM_SERVICO_ITENS", "DT_EMISSAO"},
            {"TBL_ORDEM_SERVICO_SERVICOS", "DT_EMISSAO"},
            {"TBL_PDV", "DT_CUPOM_FISCAL"},
            {"TBL_PDV_ITENS", "DT_CUPOM_FISCAL"},
            {"TBL_PDV_REDUCAO_Z", "DT_MOVIMENTO"},
            {"TBL_PDV_REDUCAO_Z_ALIQUOTAS_ICMS", "DT_MOVIMENTO"},
            {"TBL_PDV_REDUCAO_Z_ALIQUOTAS_ISSQN", "DT_MOVIMENTO"},
            {"TBL_PDV_DEMAIS_DOCUMENTOS", "DT_FINAL"},
            {"TBL_PDV_MEIO_PAGAMENTO", "DT_LANCAMENTO"},
            {"TBL_NOTAS_FATURAMENTO", "DT_EMISSAO"},
            {"TBL_NOTAS_FATURAMENTO_ITENS", "DT_EMISSAO"},
            {"TBL_NOTAS_EMITIDAS", "DT_EMISSAO"},
            {"TBL_NOTAS_EMITIDAS_ITENS", "DT_EMISSAO"},
            {"TBL_ORCAMENTOS_ITENS_LOG", "DT_LANCAMENTO"},
            {"TBL_AUDITORIA_DIARIA", "DT_EVIDENCIA"}
        };

        /// <summary>
        /// Maps each audited table to the code column read from log row images; child tables share
        /// their parent's column name (TBL_ORCAMENTOS_ITENS and TBL_ORCAMENTOS both use
        /// CD_ORCAMENTO), which RecuperarDataRegistroLog relies on.
        /// </summary>
        public static Dictionary<string, string> ObterFiltroColunaCodigo { get; } = new Dictionary<string, string>()
        {
            {"TBL_PDV_IMPRESSORAS", "CD_IMPRESSORA"},
            {"TBL_MATERIAIS", "CD_MATERIAL"},
            {"TBL_MATERIAIS_ESTOQUE", "CD_MATERIAL"},
            {"TBL_ORCAMENTOS", "CD_ORCAMENTO"},
            {"TBL_ORCAMENTOS_ITENS", "CD_ORCAMENTO"},
            {"TBL_ORCAMENTOS_SERVICOS", "CD_ORCAMENTO"},
            {"TBL_ORDEM_SERVICO", "CD_ORDEM"},
            {"TBL_ORDEM_SERVICO_ITENS", "CD_ORDEM"},
            {"TBL_ORDEM_SERVICO_SERVICOS", "CD_ORDEM"},
            {"TBL_PDV", "CD_PDV"},
            {"TBL_PDV_ITENS", "CD_PDV"},
            {"TBL_PDV_REDUCAO_Z", "CD_LANCAMENTO"},
            {"TBL_PDV_REDUCAO_Z_ALIQUOTAS_ICMS", "CD_LANCAMENTO"},
            {"TBL_PDV_REDUCAO_Z_ALIQUOTAS_ISSQN", "CD_LANCAMENTO"},
            {"TBL_PDV_DEMAIS_DOCUMENTOS", "CD_LANCAMENTO"},
            {"TBL_PDV_MEIO_PAGAMENTO", "CD_ID"},
            {"TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO"},
            {"TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO"},
            {"TBL_NOTAS_EMITIDAS", "CD_NOTA"},
            {"TBL_NOTAS_EMITIDAS_ITENS", "CD_NOTA"},
            {"TBL_ORCAMENTOS_ITENS_LOG", "CD_ID"},
            {"TBL_AUDITORIA_DIARIA", "CD_CODIGO"}
        };

        /// <summary>
        /// The query runs immediately, so a bad filter or table name fails at construction rather
        /// than in CriptografarDados.
        /// </summary>
        public CriptografiaRegistrosPaf(string nomeTabelaDados, string filtroPesquisa, ref ADODB.Connection conexaoBanco, string sqlPesquisa = "")
        {
            _nomeTabelaDados = nomeTabelaDados;
            _filtroPesquisa = filtroPesquisa;
            _conexao = conexaoBanco;
            _sqlPesquisa = sqlPesquisa;
            PesquisarDados();
        }

        /// <summary>
        /// Returns false when the MD5 column had to be created, telling CriptografarDados that the
        /// open recordset does not contain it and must be reopened.
        /// </summary>
        private bool VerificarEstruturaTabela()
        {
            // Exact, case-sensitive match on the field name as the recordset reports it.
            if (_tabelaDados.Fields.Cast<Field>().Where(campoValidar => campoValidar.Name == _nomeCampoMD5).Count() == 0)
            {
                CriarCampoMD5();
                return false;
            }
            else
            {
                return true;
            }
        }

        private void CriarCampoMD5()
        {
            RepositorioBase instancia = new RepositorioBase();
            // Adds a nullable VARCHAR(50) column, so existing rows start with NULL and never match
            // a computed hash until rewritten.
            instancia.Query($"ALTER TABLE {_nomeTabelaDados} ADD {_nomeCampoMD5} VARCHAR(50)");
            instancia.Dispose();
        }

        private void PesquisarDados()
        {
            // With no custom SQL, e.g. table TBL_PDV and filter "CD_PDV > 10", this runs SELECT *
            // FROM TBL_PDV WHERE CD_PDV > 10.
            var sqlComando = _sqlPesquisa == "" ? $"SELECT * FROM {_nomeTabelaDados} WHERE {_filtroPesquisa}" : _sqlPesquisa;
            // Dynamic cursor with pessimistic locking so CriptografarDados can assign the MD5
            // field and call Update row by row on this same recordset.
            _tabelaDados.Open(sqlComando, _conexao, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockPessimistic);
        }
        /// <summary>
        /// For each date recovered from the log rows of one transaction, finds or creates the audit
        /// row for that registration date and evidence date, flags it, and refreshes its own MD5.
        /// </summary>
        private static void SalvarEvidenciasAuditoriaPAFU1(EvidenciaU1 evidenciaU1Log)
        {
            int codigoTabelaAuditoria = 0;

            foreach (var strDataRegistro in BuscarDatasRegistroLog(evidenciaU1Log))
            {
                var tabelaAuditoria = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQueryGerador<AuditoriaDiaria>($"     CONVERT(DATE, DT_REGISTRO) = CONVERT(DATE, '{strDataRegistro}')" +
                    $" AND CONVERT(DATETIME, DT_EVIDENCIA) = CONVERT(DATETIME, '{evidenciaU1Log.DataTransacao}')");
                if (tabelaAuditoria == null)
                {
                    // A new row is inserted already flagged and then reloaded by the returned
                    // code, so the hash below is computed from values as the database stored them.
                    codigoTabelaAuditoria = RepositorioBaseEmpresarial.ObterInstancia.Inserir(RetornarSqlInsercaoAuditoriaDiariaU1Log(evidenciaU1Log.DataTransacao, strDataRegistro));
                    tabelaAuditoria = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQueryGerador<AuditoriaDiaria>($"CD_CODIGO = {codigoTabelaAuditoria}");
                }
                else
                {
                    codigoTabelaAuditoria = tabelaAuditoria.Codigo;
                    // An existing row is only re-flagged; its dates stay as they are.
                    RepositorioBaseEmpresarial.ObterInstancia.ExecutarComando(RetornarSqlAtualizacaoAuditoriaDiariaU1Log(codigoTabelaAuditoria));
                }

                var dadosCriptografar = new StringBuilder();
                // Hashes every public property of AuditoriaDiaria except the hash itself,
                // concatenated with no separator in the order reflection returns them; adding or
                // removing a property changes every computed hash.
                typeof(AuditoriaDiaria).GetProperties().Where(x => x.Name != nameof(AuditoriaDiaria.DescricaoMd5Integridade)).
                    ToList().ForEach(x => dadosCriptografar.Append(x.GetValue(tabelaAuditoria, null)));
                String MD5Gerador = Criptografia.GerarCodigoMD5(dadosCriptografar.ToString(), _gap);
                // The UPDATE is issued only when the value differs, so re-running on an unchanged
                // row writes nothing.
                if (MD5Gerador != tabelaAuditoria.DescricaoMd5Integridade)
                {
                    RepositorioBaseEmpresarial.ObterInstancia.ExecutarComando(RetornarSqlAtualizacaoMD5U1(codigoTabelaAuditoria, MD5Gerador));
                }
            }

        }

        /// <summary>
        /// Produces one date per matching log row image, so a transaction touching three rows
        /// yields three dates, possibly equal.
        /// </summary>
        private static List<DateTime> BuscarDatasRegistroLog(EvidenciaU1 evidenciaU1Log)
        {
            List<DateTime> listaDataRecuperadasLog = new List<DateTime>();
            // Column metadata (offset, length, type) for the date and code columns of the table,
            // used to slice the raw row bytes.
            List<PropriedadesTabelaEvidencia> propriedadesTabela = RepositorioBaseEmpresarial.ObterInstancia
                .BuscarTodosPorQuery<PropriedadesTabelaEvidencia>(RetornarSqlConsultaPropriedadesTabela(evidenciaU1Log.NomeTabela)).ToList();
            
            RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<byte[]>(RetornarSqlConsultaDadosLog(evidenciaU1Log)).ToList().ForEach(x =>
                listaDataRecuperadasLog.Add(RecuperarDataRegistroLog(evidenciaU1Log, propriedadesTabela, x.ToList()))
            );
            return listaDataRecuperadasLog;
        }

        /// <summary>
        /// Chooses how to date one logged row: through the parent table for child tables, from the
        /// row's own date column when that column appears in the metadata, and otherwise the
        /// transaction date.
        /// </summary>
        private static DateTime RecuperarDataRegistroLog(EvidenciaU1 evidenciaU1Log, List<PropriedadesTabelaEvidencia> propriedadesTabela, List<byte> dadosLog)
        {
            try
            {
                DateTime dataRecuperadaLog;
                if (VerificarTabelaFilha(evidenciaU1Log.NomeTabela))
                {
                    // Strips the child suffix to reach the parent, e.g.
                    // TBL_PDV_REDUCAO_Z_ALIQUOTAS_ICMS becomes TBL_PDV_REDUCAO_Z and
                    // TBL_MATERIAIS_ESTOQUE becomes TBL_MATERIAIS.
                    string nomeTabelaPai = evidenciaU1Log.NomeTabela.Replace("_ITENS", "").Replace("_SERVICOS", "").Replace("_ALIQUOTAS_ICMS", "")
                        .Replace("_ALIQUOTAS_ISSQN", "").Replace("_ESTOQUE", "");
                    // The code column is looked up by the parent's column name inside the child's
                    // metadata, which works because both dictionaries give parent and child the
                    // same code column.
                    int codigoRegistro = RecuperarCodigoRegistro(propriedadesTabela, dadosLog, nomeTabelaPai);
                    // E.g. a TBL_ORCAMENTOS_ITENS row with code 42 runs SELECT DT_EMISSAO FROM
                    // TBL_ORCAMENTOS WHERE CD_ORCAMENTO = 42.
                    dataRecuperadaLog = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<DateTime>($"SELECT {ObterFiltroColunaData[nomeTabelaPai]} FROM {nomeTabelaPai} " +
                        $"WHERE {ObterFiltroColunaCodigo[nomeTabelaPai]} = {codigoRegistro}");
                }
                else if (propriedadesTabela.Any(x => x.NomeColuna == ObterFiltroColunaData[evidenciaU1Log.NomeTabela]))
                {
                    dataRecuperadaLog = RecuperarDataRegistro(propriedadesTabela, dadosLog, evidenciaU1Log.NomeTabela);
                }
                else
                {
                    dataRecuperadaLog = evidenciaU1Log.DataTransacao;
                }
                return dataRecuperadaLog;
            }
            catch (Exception)
            {
                // Any failure, such as an unlisted table in the dictionaries, a byte range past
                // the row image or an unparsable hex value, falls back to the transaction date
                // instead of stopping the scan.
                return evidenciaU1Log.DataTransacao;
            }
        }

        /// <summary>
        /// TBL_ORCAMENTOS_ITENS_LOG contains "_ITENS" but is explicitly treated as a standalone
        /// table with its own date column.
        /// </summary>
        private static bool VerificarTabelaFilha(string nomeTabela)
        {
            return !nomeTabela.Equals("TBL_ORCAMENTOS_ITENS_LOG") &&
                (nomeTabela.Contains("_ITENS") || nomeTabela.Contains("_SERVICOS") || nomeTabela.Contains("_ICMS") || nomeTabela.Contains("_ISSQN") || nomeTabela.Contains("_ESTOQUE"));
        }

        private static DateTime RecuperarDataRegistro(List<PropriedadesTabelaEvidencia> propriedadesTabela, List<byte> dadosLog, string nomeTabela)
        {
            PropriedadesTabelaEvidencia propriedadesData = propriedadesTabela.First(x => x.NomeColuna == ObterFiltroColunaData[nomeTabela]);
            // The slice is reversed so the little-endian bytes read as one big-endian hex number.
            List<byte> arrayData = dadosLog.GetRange(propriedadesData.BytesDeslocamento, propriedadesData.TamanhoDado);
            arrayData.Reverse();
            var valorHexData = BitConverter
                .ToString(arrayData.ToArray(), 0).Replace("-", "");
            DateTime returnValue;
            if (propriedadesData.DescricaoTipo.Equals("datetime"))
            {
                // For datetime, TamanhoDado is the byte length, so the first TamanhoDado hex
                // digits are exactly the first half of the reversed bytes (the day count) and the
                // rest is the time count. Each time unit is 1/0.3 ms, so 300 units give 1000 ms.
                double dataMDC = Convert.ToInt64(valorHexData.Substring(0, propriedadesData.TamanhoDado), 16);
                double dataDHS = Convert.ToInt64(valorHexData.Substring(propriedadesData.TamanhoDado), 16);
                returnValue = new DateTime(1900, 1, 1);
                returnValue = returnValue.AddDays(dataMDC).AddMilliseconds(dataDHS * (1 / 0.3));
            }
            else if (propriedadesData.DescricaoTipo.Equals("datetime2"))
            {
                // For datetime2, the first TamanhoDado - 2 hex digits are read as days after
                // 0001-01-01 and the remaining digits as a time count scaled by 0.000001 into
                // milliseconds.
                double dataMDC = Convert.ToInt64(valorHexData.Substring(0, propriedadesData.TamanhoDado - 2), 16);
                double dataDHS = Convert.ToInt64(valorHexData.Substring(propriedadesData.TamanhoDado - 2), 16);
                returnValue = new DateTime(1, 1, 1);
                returnValue = returnValue.AddDays(dataMDC).AddMilliseconds(dataDHS * 0.000001);
            }
            else if (propriedadesData.DescricaoTipo.Equals("date"))
            {
                // For date, the whole value is a day count from 0001-01-01; e.g. hex 000001 gives
                // 0001-01-02.
                double dataTotal = Convert.ToInt64(valorHexData, 16);
                returnValue = new DateTime(0001, 01, 01);
                returnValue = returnValue.AddDays(dataTotal);
            }
            else
            {
                // Any other type yields DateTime's default value, 0001-01-01 00:00.
                returnValue = new DateTime();
            }
            return returnValue;
        }

        /// <summary>
        /// Reads the code column the same way as the date: e.g. bytes 2A 00 00 00 reverse to
        /// 0000002A, which parses as 42.
        /// </summary>
        private static int RecuperarCodigoRegistro(List<PropriedadesTabelaEvidencia> propriedadesTabela, List<byte> dadosLog, string nomeTabela)
        {
            PropriedadesTabelaEvidencia propriedadesData = propriedadesTabela.First(x => x.NomeColuna == ObterFiltroColunaCodigo[nomeTabela]);
            List<byte> arrayCodigo = dadosLog.GetRange(propriedadesData.BytesDeslocamento, propriedadesData.TamanhoDado);
            arrayCodigo.Reverse();
            var valorHexCodigo = BitConverter
                .ToString(arrayCodigo.ToArray(), 0).Replace("-", "");
            return Convert.ToInt32(valorHexCodigo, 16);
        }

        /// <summary>
        /// Returns in-row offset, length and type name for only the two columns the dictionaries
        /// list for the table, using SQL Server's internal partition column views.
        /// </summary>
        private static string RetornarSqlConsultaPropriedadesTabela(String nomeTabela)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT C.NAME            AS NomeColuna, ");
            sql.AppendLine("       COLUMN_ID         AS IdentificadoColuna, ");
            sql.AppendLine("       MAX_INROW_LENGTH  AS TamanhoDado, ");
            sql.AppendLine("       PC.SYSTEM_TYPE_ID AS IdentificadorTipoDado, ");
            sql.AppendLine("       LEAF_OFFSET       AS BytesDeslocamento, ");
            sql.AppendLine("       ST.NAME           AS DescricaoTipo ");
            sql.AppendLine("FROM   SYS.SYSTEM_INTERNALS_PARTITION_COLUMNS PC ");
            sql.AppendLine("JOIN   SYS.PARTITIONS P ON P.PARTITION_ID = PC.PARTITION_ID ");
            sql.AppendLine("JOIN   SYS.COLUMNS C ON COLUMN_ID = PARTITION_COLUMN_ID AND C.OBJECT_ID = P.OBJECT_ID ");
            sql.AppendLine("JOIN   SYS.TYPES ST ON ST.SYSTEM_TYPE_ID = PC.SYSTEM_TYPE_ID ");
            // Both dictionary lookups run here, outside RecuperarDataRegistroLog's try, so an
            // unlisted table throws out of BuscarDatasRegistroLog.
            sql.AppendLine($"WHERE  P.OBJECT_ID = Object_id(N'{nomeTabela}') AND C.NAME IN ('{ObterFiltroColunaData[nomeTabela]}', '{ObterFiltroColunaCodigo[nomeTabela]}')");
            return sql.ToString();
        }

        /// <summary>
        /// Reads the raw row images of one transaction from fn_dblog; Operacao true selects
        /// inserted rows in ascending log order, false selects deleted rows in descending order.
        /// </summary>
        private static string RetornarSqlConsultaDadosLog(EvidenciaU1 evidenciaU1)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT [RowLog Contents 0] AS ConteudoLinhaLog0");
            sql.AppendLine("FROM SYS.FN_DBLOG(NULL, NULL)");
            sql.AppendLine($"WHERE [Transaction ID] = N'{evidenciaU1.IdentificadorTransacao}'");
            sql.AppendLine($"      AND Operation = {(evidenciaU1.Operacao ? "N'LOP_INSERT_ROWS'" : "N'LOP_DELETE_ROWS'")}");
            sql.AppendLine($"      AND Context IN ({(evidenciaU1.Operacao ? "N'LCX_CLUSTERED'" : "N'LCX_MARK_AS_GHOST', N'LCX_HEAP'")})");
            sql.AppendLine("      AND SUBSTRING([RowLog Contents 0], 1, 1) IN (0x10, 0x30, 0x50, 0x70)");
            // Restricts to allocation units of the table in the dbo schema.
            sql.AppendLine($"      AND AllocUnitName LIKE N'dbo.{evidenciaU1.NomeTabela}.%'");
            sql.AppendLine($"ORDER BY [Current LSN] {(evidenciaU1.Operacao ? "ASC" : "DESC")}");
            return sql.ToString();
        }
        private static string RetornarSqlAtualizacaoMD5U1(int codigoEvidencia, String MD5Gerado)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_AUDITORIA_DIARIA ");
            sql.AppendLine($"SET {_nomeCampoMD5} = '{MD5Gerado}' ");
            sql.AppendLine($"WHERE CD_CODIGO = {codigoEvidencia}");
            return sql.ToString();
        }

        private static string RetornarSqlInsercaoAuditoriaDiariaU1Log(DateTime dataEvidencia, DateTime dataRegistro)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO TBL_AUDITORIA_DIARIA ");
            sql.AppendLine("           (DT_EVIDENCIA, DT_REGISTRO, X_EVIDENCIA) ");
            // Dates are written as dd/MM/yyyy strings, so the server's date format settings must
            // read them day first.
            sql.AppendLine($"VALUES     (CONVERT(DATE, '{dataEvidencia.Date.ToString("dd/MM/yyyy")}'), CONVERT(DATE, '{dataRegistro.Date.ToString("dd/MM/yyyy")}'), 1)");
            return sql.ToString();
        }

        private static string RetornarSqlAtualizacaoAuditoriaDiariaU1Log(int codEvidencia)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_AUDITORIA_DIARIA ");
            sql.AppendLine("SET    X_EVIDENCIA = 1 ");
            sql.AppendLine($"WHERE  CD_CODIGO = {codEvidencia}");
            return sql.ToString();
        }

        /// <summary>
        /// Counts as evidence only rows flagged with X_EVIDENCIA = 1 whose registration date falls
        /// within the inclusive range.
        /// </summary>
        private static string RetornarSqlBuscarEvidenciasU1Auditoria(string dataInicial, string dataFinal)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT *");
            sql.AppendLine("FROM TBL_AUDITORIA_DIARIA");
            sql.AppendLine($"WHERE CONVERT(DATE, DT_REGISTRO) BETWEEN CONVERT(DATE, '{EscaparTextoSql(dataInicial)}') AND CONVERT(DATE, '{EscaparTextoSql(dataFinal)}')");
            sql.AppendLine("      AND X_EVIDENCIA = 1");
            return sql.ToString();
        }

        private static string RetornarSqlBuscarEvidenciasU1(List<string> tabelasPaf, List<string> nomesProgramas)
        {
            // E.g. ["TBL_PDV", "TBL_PDV_ITENS"] becomes (LogPafU1.NomeTabela LIKE 'TBL_PDV' OR
            // LogPafU1.NomeTabela LIKE 'TBL_PDV_ITENS'); program names are instead combined with
            // AND of NOT LIKE, so a matching program name excludes the row.
            var nomesTabelaPesquisaLog = String.Join(" OR ", tabelasPaf.Select(x => $"LogPafU1.NomeTabela LIKE '{EscaparTextoSql(x)}'"));
            nomesTabelaPesquisaLog = $"({nomesTabelaPesquisaLog})";
            var nomesProgramasPesquisaLog = String.Join(" AND ", nomesProgramas.Select(x => $"LogPafU1.NomePrograma NOT LIKE '%{EscaparTextoSql(x)}%'"));
            nomesProgramasPesquisaLog = $"({nomesProgramasPesquisaLog})";
            var sql = new StringBuilder();
            sql.AppendLine("SELECT NomeTabela, ");
            sql.AppendLine("       CONVERT(DATE, DataTransacao, 102) AS DataTransacao, ");
            sql.AppendLine("       NomePrograma, ");
            sql.AppendLine("       transactionID AS IdentificadorTransacao, ");
            sql.AppendLine("       CASE");
            sql.AppendLine("        WHEN LOP_INSERT_ROWS = 1 THEN 1");
            sql.AppendLine("        WHEN LOP_DELETE_ROWS = 1 THEN 0");
            sql.AppendLine("       END AS Operacao");
            // Inner query ties each insert, modify or delete log record to its table via
            // allocation units, keeps only transactions that have a commit record, and takes begin
            // time, login and program name.
            sql.AppendLine("FROM   (SELECT Object_name(LOGPAFU1.object_id) nomeTabela, ");
            sql.AppendLine("               TLOG1.[Current LSN], ");
            sql.AppendLine("               TLOG3.DataTransacao         AS DataTransacao, ");
            sql.AppendLine("               TLOG1.Operation             AS operation, ");
            sql.AppendLine("               TLOG3.Usuario               AS Usuario, ");
            sql.AppendLine("               TLOG3.tranID                AS transactionID, ");
            sql.AppendLine("               TLOG5.program_name          AS NomePrograma ");
            sql.AppendLine("        FROM   SYS.OBJECTS SYSSO ");
            sql.AppendLine("               INNER JOIN SYS.PARTITIONS LOGPAFU1 ON LOGPAFU1.object_id = SYSSO.object_id ");
            sql.AppendLine("               INNER JOIN SYS.SYSTEM_INTERNALS_ALLOCATION_UNITS SYSAU ON LOGPAFU1.partition_id = SYSAU.container_id");
            sql.AppendLine("               INNER JOIN (SELECT [Current LSN], ");
            sql.AppendLine("                                  [transaction ID] tranID, ");
            sql.AppendLine("                                  [end time]       endTime, ");
            sql.AppendLine("                                  AllocUnitId, ");
            sql.AppendLine("                                  operation, ");
            sql.AppendLine("                                  Context ");
            sql.AppendLine("                           FROM   FN_DBLOG(NULL, NULL) ");
            sql.AppendLine("                           WHERE  operation IN ( 'LOP_INSERT_ROWS', ");
            sql.AppendLine("                                                   'LOP_MODIFY_ROW', ");
            sql.AppendLine("                                                   'LOP_DELETE_ROWS'))TLOG1 ");
            sql.AppendLine("                       ON TLOG1.AllocUnitId = SYSAU.allocation_unit_id ");
            sql.AppendLine("               INNER JOIN (SELECT [Transaction ID] tranID, ");
            sql.AppendLine("                                  [End Time]       endTime ");
            sql.AppendLine("                           FROM   FN_DBLOG(NULL, NULL) ");
            sql.AppendLine("                           WHERE  Operation = 'LOP_COMMIT_XACT') TLOG2 ");
            sql.AppendLine("                       ON TLOG1.tranID = TLOG2.tranID ");
            sql.AppendLine("               INNER JOIN (SELECT [Transaction ID]                AS tranID, ");
            sql.AppendLine("                                  Suser_sname ([Transaction SID]) AS Usuario, ");
            sql.AppendLine("                                  [Begin Time]                    AS DataTransacao ");
            sql.AppendLine("                           FROM   FN_DBLOG (NULL, NULL) ");
            sql.AppendLine("                           WHERE  [Operation] = N'LOP_BEGIN_XACT') TLOG3 ");
            sql.AppendLine("                       ON TLOG1.tranID = TLOG3.tranID ");
            sql.AppendLine("               INNER JOIN (SELECT TLOG4.[Transaction ID], ");
            sql.AppendLine("                                  DBSYS.program_name ");
            sql.AppendLine("                           FROM   FN_DBLOG(NULL, NULL) TLOG4 ");
            // The program name comes from sessions still present in sys.dm_exec_sessions, matched
            // by SPID.
            sql.AppendLine("                                  JOIN SYS.DM_EXEC_SESSIONS DBSYS ON TLOG4.SPID = DBSYS.session_id");
            sql.AppendLine("                           WHERE  program_name IS NOT NULL) TLOG5 ");
            sql.AppendLine("                       ON TLOG5.[Transaction ID] = TLOG3.tranID ");
            sql.AppendLine("        WHERE  SYSSO.type = 'U') X ");
            // The pivot counts operations per row; the outer filter keeps rows where the insert or
            // delete count is exactly 1.
            sql.AppendLine("        PIVOT ( Count(operation) ");
            sql.AppendLine("             FOR operation IN (LOP_INSERT_ROWS, ");
            sql.AppendLine("                               LOP_MODIFY_ROW, ");
            sql.AppendLine("                               LOP_DELETE_ROWS, ");
            sql.AppendLine("                               LOP_ABORT_XACT, ");
            sql.AppendLine("                               LOP_COMMIT_XACT)) LogPafU1 ");
            sql.AppendLine("WHERE  (LogPafU1.LOP_INSERT_ROWS = 1 OR LogPafU1.LOP_DELETE_ROWS = 1) ");
            // Only transactions begun today are returned, compared through the current culture's
            // short date string.
            sql.AppendLine($"       AND LogPafU1.DataTransacao = CONVERT(DATE, '{DateTime.Now.ToShortDateString()}')");
            sql.AppendLine($"       AND {nomesTabelaPesquisaLog}");
            sql.AppendLine($"       AND {nomesProgramasPesquisaLog}");
            sql.AppendLine("GROUP BY nomeTabela, DataTransacao, NomePrograma, transactionID, LOP_INSERT_ROWS, LOP_DELETE_ROWS ");
            sql.AppendLine("ORDER  BY transactionID DESC, DataTransacao DESC ");
            return sql.ToString();
        }

        private static string EscaparTextoSql(string valor)
        {
            // Doubles single quotes so the value stays inside its SQL string literal, e.g. d'agua
            // becomes d''agua; null stays null.
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Requires the constructor's recordset to be open; it consumes it from the current
        /// position to EOF, so a second call on the same instance finds nothing to do.
        /// </summary>
        public void CriptografarDados()
        {
            if (!VerificarEstruturaTabela())
            {
                _tabelaDados.Close();
                PesquisarDados();
            }
            while (!_tabelaDados.EOF)
            {
                // Values are joined with no separator in field order, so moving a column or
                // changing how a value converts to text changes the hash.
                var valoresCampos = string.Join("", _tabelaDados.Fields.Cast<Field>().Where(campoValidar => campoValidar.Name != _nomeCampoMD5).Select(campoValidar => campoValidar.Value.ToString()).ToList());
                var md5Comparar = Criptografia.GerarCodigoMD5(valoresCampos, _gap);
                // object.Equals handles the NULL left by a newly added column, which never equals
                // the computed string.
                if (!object.Equals(_tabelaDados.Fields[_nomeCampoMD5].Value, md5Comparar))
                {
                    _tabelaDados.Fields[_nomeCampoMD5].Value = md5Comparar;
                    _tabelaDados.Update();
                }
                _tabelaDados.MoveNext();
            }
        }

        /// <summary>
        /// Opens its own read-only recordset on the caller's query and returns the value of
        /// nomeCampoRetorno for each row whose hash is missing or stale.
        /// </summary>
        public static List<tipo> VerificarAlteracoesTabela<tipo>(string nomeCampoRetorno, string sqlPesquisa, ref ADODB.Connection conexaoBanco)
        {
            List<tipo> alteracoesEncontradas = new List<tipo>();
            ADODB.Recordset _tabelaDados = new ADODB.Recordset();
            try
            {
                _tabelaDados.Open(sqlPesquisa, conexaoBanco, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockReadOnly);
                string valoresCampos;
                // When the query's result has no MD5 column, every row counts as altered.
                bool campoMD5NaoEncontrado = _tabelaDados.Fields.Cast<Field>().Where(campoValidar => campoValidar.Name == _nomeCampoMD5).Count() == 0;
                while (!_tabelaDados.EOF)
                {
                    valoresCampos = string.Join("", _tabelaDados.Fields.Cast<Field>().Where(campoValidar => campoValidar.Name != _nomeCampoMD5).Select(campoValidar => campoValidar.Value.ToString()).ToList());
                    if (campoMD5NaoEncontrado || Criptografia.GerarCodigoMD5(valoresCampos, _gap) != _tabelaDados.Fields[_nomeCampoMD5].Value.ToString())
                    {
                        // The cast unboxes the field value, so tipo must match the value's runtime
                        // type exactly, e.g. int for an integer column.
                        alteracoesEncontradas.Add((tipo)_tabelaDados.Fields[nomeCampoRetorno].Value);
                    }
                    _tabelaDados.MoveNext();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return alteracoesEncontradas;
        }

        /// <summary>
        /// Records today's log evidence first, so the range check below also sees evidence created
        /// by this call.
        /// </summary>
        public static Boolean VerificarIntegridadeDados(List<string> TabelasPaf, List<string> NomesProgramas, string DataInicial, string DataFinal)
        {
            // Grouping on all five fields and taking the first of each group removes duplicate
            // rows the log joins can produce for one transaction.
            RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<EvidenciaU1>(RetornarSqlBuscarEvidenciasU1(TabelasPaf, NomesProgramas)).
                GroupBy(x => new { x.NomeTabela, x.DataTransacao, x.NomePrograma, x.IdentificadorTransacao, x.Operacao }).Select(x => x.First()).ToList().ForEach(x => SalvarEvidenciasAuditoriaPAFU1(x));

            // Returns true only when the repository yields null for the flagged-evidence query
            // over DataInicial to DataFinal.
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery(RetornarSqlBuscarEvidenciasU1Auditoria(DataInicial, DataFinal)) == null;
        }
    }
}
