using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.UpdateDB.Entities;
using Mivorio.Empresarial.UpdateDB.Properties;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Mivorio.Empresarial.DBO.Enumeradoes;

namespace Mivorio.Empresarial.UpdateDB.Services
{
    /// <summary>
    /// Sistema de controle por hash.
    ///
    /// <para>Cada comando SQL é chaveado pelo MD5 do seu conteúdo (<see cref="GerarHash"/>). Quando um comando
    /// falha, só ele é marcado como erro; todos os outros continuam executando. Reexecutar o UpdateDB é
    /// idempotente — o comando já aplicado é reconhecido pelo hash e ignorado.</para>
    /// </summary>
    public class Update
    {
        /// <summary>
        /// A partir desta versão, o ordinal de cada comando é embarcado no script como <c>/*N*/comando</c>;
        /// antes dela o ordinal NÃO era embarcado.
        /// </summary>
        private const string VERSAO_INICIA_ORDINAL_HASH = "26.8.0.0";

        #region Eventos

        public event ProgressEventHandler ProgressChanged;
        public delegate void ProgressEventHandler(int percentual);

        public event CompletedEventHandler Completed;
        public delegate void CompletedEventHandler();

        public event ErrorEventHandler Error;
        public delegate void ErrorEventHandler(string ex);

        #endregion

        #region Log

        /// <summary>
        /// Lê o arquivo de log gerado na última execução do <c>UpdateDatabase</c> para a versão/banco informados.
        /// Agora é apenas um utilitário de diagnóstico (o sistema não toma decisão baseada em log).
        /// </summary>
        private string LerLog(string versao, string nomeBanco)
        {
            try
            {
                versao = versao.Replace("_", "");
                var diretorio = ObterDiretorio();
                var arq = Path.Combine(diretorio, string.Format("{0}_{1}.log", versao, nomeBanco));

                if (File.Exists(arq))
                {
                    using (StreamReader sr = new StreamReader(arq, true))
                    {
                        return sr.ReadToEnd();
                    }
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #region Inicio

        public string UpdateDatabase(string connectionString, string conexaoLog, string version, string destinationVersion, bool reatualizar = false)
        {
            var repositorio = new RepositorioBase(connectionString, TipoBanco.SqlServer);

            // Contador de comandos
            var i = 0;
            var retorno = string.Empty;

            var data = DateTime.Now.ToShortDateString().Replace("/", "_");
            var listaComandosBancoLog = new List<string>();

            try
            {
                // With reatualizar set, only the start version's group is run again. Commands
                // already applied are still skipped by their hash.
                var grupos = reatualizar
                    ? ObterScriptsPorVersao(version, version)
                    : ObterScriptsPorVersao(version, destinationVersion);

                var diretorioErros = ObterDiretorioLogErros();
                // The error log name includes the current date with its separators swapped for
                // underscores, so the file is reset once per run for each day. The version used is
                // the start version, while GravarLogErro names files after each group's version,
                // so only the file of the starting group is ever deleted.
                var arquivoErros = Path.Combine(diretorioErros, string.Format("{0}_{1}_{2}.log", version, repositorio.ConexaoBanco.Database, data));

                if (File.Exists(arquivoErros))
                {
                    File.Delete(arquivoErros);
                }

                // When there is nothing to apply, the run returns before the control table is
                // created or checked.
                if (grupos.Count == 0)
                {
                    return string.Empty;
                }

                // Garante a tabela/colunas de controle de scripts
                GarantirEstruturaControleScripts(repositorio);

                // Preparação da lista de scripts a executar (em ordem ordinal por versão, depois por número do comando)
                var scriptsParaExecutar = grupos
                    .Select(grupo => new
                    {
                        versao = grupo.Key,
                        versaoArmazenamento = FormatarVersaoArmazenamento(grupo.Key),
                        comandos = grupo.Value.Replace("\r\n", " \r\n ").Replace("\t", " ").Replace("\n", " \n ").Split(new[] { " GO " }, StringSplitOptions.RemoveEmptyEntries)
                    })
                    .ToList();

                // The total counts the PRINT and IF @@ERROR pieces too, so the progress still
                // reaches 100 with them included.
                var total = scriptsParaExecutar.Sum(l => l.comandos.Length);

                var ordinalInicioHash = int.Parse(RetornarVersaoCorrigida(VERSAO_INICIA_ORDINAL_HASH));

                foreach (var grupoAtual in scriptsParaExecutar)
                {
                    // The value is never used below.
                    var logAtualizacao = LerLog(grupoAtual.versao, repositorio.ConexaoBanco.Database);
                    var hashesAplicados = ObterHashesAplicados(repositorio, grupoAtual.versaoArmazenamento);

                    var tentativasPendentes = ObterTentativasPendentes(repositorio, grupoAtual.versaoArmazenamento);
                    var embarcaOrdinal = int.Parse(RetornarVersaoCorrigida(grupoAtual.versao)) >= ordinalInicioHash;
                    var ordinalNoGrupo = 0;

                    foreach (var item in grupoAtual.comandos)
                    {
                        // The ordinal counts every piece, PRINT and IF @@ERROR lines included, so
                        // taking a piece out of a script shifts the hashes of all later commands
                        // in its group.
                        ++ordinalNoGrupo;
                        var commandBase = item.Trim();
                        // This text is what is hashed and stored in DS_SCRIPT. Changing its format
                        // makes every command in the group look new and run again.
                        var commandExec = embarcaOrdinal ? string.Format("/*{0}*/{1}", ordinalNoGrupo, commandBase) : commandBase;

                        i++;

                        // The progress is capped at 100. When the total is 0 the loop never runs,
                        // so there is no division by zero.
                        ProgressChanged?.Invoke(Convert.ToInt32(Math.Min((i * 100.00d) / total, 100)));

                        // Ignorar comandos utilizados para log/visualização
                        if (commandBase.StartsWith("PRINT") || commandBase.StartsWith("IF @@ERROR"))
                        {
                            continue;
                        }

                        // Hash calculado sobre o comando como é executado (com o /*N*/ quando embarcado)
                        var hash = GerarHash(commandExec);

                        if (hashesAplicados.Contains(hash))
                        {
                            continue;
                        }

                        // Registro provisório (X_EXECUTADO = 0). Se o comando falhar, fica como tentativa pendente
                        // e cai no próximo UpdateDB para retentativa. Se funcionar, é marcado como executado.
                        var registro = ObterOuCriarRegistro(
                            repositorio, tentativasPendentes, grupoAtual.versaoArmazenamento, commandExec, hash);

                        try
                        {
                            commandExec = TratarComando(item, commandExec);
                            repositorio.Query(commandExec);
                            AtualizarResultado(repositorio, registro, true);

                            // Adding the hash here means a later command in the same group with
                            // the same text and hash is skipped in this run.
                            hashesAplicados.Add(hash);
                            tentativasPendentes.Remove(hash);

                            // Lista de comandos para executar no banco de log
                            if (commandExec.Contains("ALTER COLUMN"))
                            {
                                listaComandosBancoLog.Add(commandExec);
                            }

                            // Log
                            GravarLogAtualizacao(grupoAtual.versao, repositorio.ConexaoBanco.Database, i, commandExec);
                        }
                        catch (Exception ex)
                        {
                            AtualizarResultado(repositorio, registro, false, ex.Message);
                            // A failed command stays pending under its hash, so a later command
                            // with the same hash in this run reuses this row and does not insert a
                            // new one.
                            tentativasPendentes[hash] = registro;

                            retorno = GravarLogErro(grupoAtual.versao, repositorio, i, retorno, data, diretorioErros, commandExec, ex);
                        }
                    }
                }

                if (listaComandosBancoLog.Count > 0)
                {
                    ExecutarComandoBancoLog(conexaoLog, listaComandosBancoLog);
                }

                return retorno;
            }
            finally
            {
                // The repository is released even when a step throws, and such an exception
                // reaches the caller.
                repositorio.Dispose();
            }
        }
        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Cria a tabela TBL_SCRIPTS_ATUALIZACAO e as colunas de controle, caso ainda não existam.
        /// </summary>
        private void GarantirEstruturaControleScripts(RepositorioBase repositorio)
        {
            repositorio.Query(@"
                IF NOT EXISTS (SELECT 1 FROM sys.tables WHERE name = 'TBL_SCRIPTS_ATUALIZACAO')
                BEGIN
                    CREATE TABLE DBO.TBL_SCRIPTS_ATUALIZACAO (
                        CD_ID                  BIGINT IDENTITY(1,1) NOT NULL CONSTRAINT PK_TBL_SCRIPTS_ATUALIZACAO PRIMARY KEY,
                        DS_SCRIPT              NVARCHAR(MAX)        NOT NULL,
                        DS_VERSAO              NVARCHAR(20)         NOT NULL,
                        X_EXECUTADO            BIT                  NOT NULL CONSTRAINT DF_TBL_SCRIPTS_ATUALIZACAO_X_EXECUTADO DEFAULT 0,
                        DT_EXECUCAO            DATETIME             NULL,
                        DS_MENSAGEM_ERRO       NVARCHAR(MAX)        NULL,
                        DS_HASH                NVARCHAR(40)         NULL,
                        CD_ID_SCRIPT_ORIGINAL  BIGINT               NULL,
                        CD_USUARIO_CORRECAO    INT                  NULL
                    )
                END

                IF NOT EXISTS (
                    SELECT 1 FROM sys.columns
                    WHERE object_id = OBJECT_ID('DBO.TBL_SCRIPTS_ATUALIZACAO')
                      AND name = 'DS_HASH'
                )
                BEGIN
                    ALTER TABLE DBO.TBL_SCRIPTS_ATUALIZACAO ADD DS_HASH NVARCHAR(40) NULL
                END

                IF NOT EXISTS (
                    SELECT 1 FROM sys.columns
                    WHERE object_id = OBJECT_ID('DBO.TBL_SCRIPTS_ATUALIZACAO')
                      AND name = 'CD_ID_SCRIPT_ORIGINAL'
                )
                BEGIN
                    ALTER TABLE DBO.TBL_SCRIPTS_ATUALIZACAO ADD CD_ID_SCRIPT_ORIGINAL BIGINT NULL
                END

                IF NOT EXISTS (
                    SELECT 1 FROM sys.columns
                    WHERE object_id = OBJECT_ID('DBO.TBL_SCRIPTS_ATUALIZACAO')
                      AND name = 'CD_USUARIO_CORRECAO'
                )
                BEGIN
                    ALTER TABLE DBO.TBL_SCRIPTS_ATUALIZACAO ADD CD_USUARIO_CORRECAO INT NULL
                END
                ");
        }

        public static string RetornarVersaoCorrigida(string versao)
        {
            versao = versao.Replace(".", "_");

            return string.Join(string.Empty,
                  versao.Split('_').Select(x =>
                  {
                      return x.Length == 1 ? string.Format("0{0}", x) : x;
                  }).ToArray());
        }

        private List<KeyValuePair<string, string>> ObterScriptsPorVersao(string version, string destinationVersion)
        {
            // Versions containing "crm", or a null destination, load only the exact resource "_" +
            // version, with no range.
            if (!version.ToLower().Contains("crm") && destinationVersion != null)
            {
                // Obtém todos os recursos do ResourceManager
                var resourceSet = Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true);
                var versaoString = RetornarVersaoCorrigida(version);
                var destinoString = RetornarVersaoCorrigida(destinationVersion);

                // Converte o ResourceSet para dicionário
                return resourceSet
                       .Cast<System.Collections.DictionaryEntry>()
                       .ToDictionary(r => r.Key.ToString(), r => r.Value.ToString())
                       .Where(script => script.Key.StartsWith("_")
                                     && Char.IsDigit(script.Key.ToList().Skip(1).FirstOrDefault())
                                     && int.Parse(RetornarVersaoCorrigida(script.Key)) >= int.Parse(versaoString)
                                     && int.Parse(RetornarVersaoCorrigida(script.Key)) <= int.Parse(destinoString)
                                     && !string.IsNullOrWhiteSpace(script.Value.Trim()))
                       .OrderBy(script => RetornarVersaoCorrigida(script.Key))
                       .Select(script => new KeyValuePair<string, string>(script.Key.TrimStart('_'), script.Value))
                       .ToList();
            }
            else
            {
                var consulta = Resources.ResourceManager.GetString(string.Format("_{0}", version));

                if (string.IsNullOrWhiteSpace(consulta))
                {
                    return new List<KeyValuePair<string, string>>();
                }

                return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(version.TrimStart('_'), consulta) };
            }
        }

        /// <summary>
        /// Formato da versão gravada em DS_VERSAO de TBL_SCRIPTS_ATUALIZACAO, a partir da chave do grupo de scripts.
        /// </summary>
        private static string FormatarVersaoArmazenamento(string versaoChave) => versaoChave.Replace("_", ".");

        /// <summary>
        /// Carrega os hashes dos comandos já executados com sucesso (X_EXECUTADO = 1) para uma versão.
        /// </summary>
        private HashSet<string> ObterHashesAplicados(RepositorioBase repositorio, string version)
        {
            // Quotes are doubled because the version is spliced straight into the SQL.
            var versaoEscape = version.Replace("'", "''");
            var sql = string.Format(
                "SELECT DS_HASH FROM TBL_SCRIPTS_ATUALIZACAO WHERE DS_VERSAO = '{0}' AND X_EXECUTADO = 1 AND DS_HASH IS NOT NULL",
                versaoEscape);

            var hashes = repositorio.BuscarTodosPorQuery<string>(sql);
            // A null result from the repository is treated as an empty set.
            return new HashSet<string>(hashes ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// Grava o resultado da execução do comando no registro de controle.
        /// </summary>
        private void AtualizarResultado(
            RepositorioBase repositorio,
            TBL_SCRIPTS_ATUALIZACAO scriptAtualizacao,
            bool sucesso, string mensagemErro = null)
        {
            scriptAtualizacao.X_EXECUTADO = sucesso;
            scriptAtualizacao.DT_EXECUCAO = DateTime.Now;
            scriptAtualizacao.DS_MENSAGEM_ERRO = mensagemErro;
            repositorio.Atualizar<TBL_SCRIPTS_ATUALIZACAO>(scriptAtualizacao);
        }

        /// <summary>
        /// Recupera a tentativa pendente com o mesmo hash (limpando data, mensagem de erro e X_EXECUTADO) ou cria
        /// um novo registro provisório (X_EXECUTADO = 0) em <c>TBL_SCRIPTS_ATUALIZACAO</c>.
        /// </summary>
        private TBL_SCRIPTS_ATUALIZACAO ObterOuCriarRegistro(
            RepositorioBase repositorio,
            Dictionary<string, TBL_SCRIPTS_ATUALIZACAO> tentativasPendentes,
            string version, string command, string hash)
        {
            if (tentativasPendentes.TryGetValue(hash, out var existente))
            {
                // The reused row keeps its CD_ID and its old DS_SCRIPT. The clearing here only
                // changes the object in memory; AtualizarResultado writes it later.
                existente.DT_EXECUCAO = null;
                existente.DS_MENSAGEM_ERRO = null;
                existente.X_EXECUTADO = false;
                return existente;
            }

            var registro = new TBL_SCRIPTS_ATUALIZACAO
            {
                DS_SCRIPT = command,
                DS_VERSAO = version,
                X_EXECUTADO = false,
                DT_EXECUCAO = null,
                DS_MENSAGEM_ERRO = null,
                DS_HASH = hash
            };
            // The row is inserted before the command runs, so a crash during the command leaves it
            // pending with X_EXECUTADO = 0.
            registro.CD_ID = repositorio.Inserir<TBL_SCRIPTS_ATUALIZACAO>(registro);
            return registro;
        }

        /// <summary>
        /// Carrega todas as tentativas pendentes (X_EXECUTADO = 0) para uma versão específica que ainda têm hash,
        /// indexadas por hash (pode haver múltiplas linhas distintas com o mesmo hash — usa a mais recente).
        /// </summary>
        private Dictionary<string, TBL_SCRIPTS_ATUALIZACAO> ObterTentativasPendentes(RepositorioBase repositorio, string version)
        {
            var versaoEscape = version.Replace("'", "''");
            var sql = string.Format(
                "SELECT * FROM TBL_SCRIPTS_ATUALIZACAO WHERE DS_VERSAO = '{0}' AND X_EXECUTADO = 0 AND DS_HASH IS NOT NULL",
                versaoEscape);

            var pendentes = repositorio.BuscarTodosPorQuery<TBL_SCRIPTS_ATUALIZACAO>(sql);
            var resultado = new Dictionary<string, TBL_SCRIPTS_ATUALIZACAO>();

            foreach (var item in pendentes ?? Enumerable.Empty<TBL_SCRIPTS_ATUALIZACAO>())
            {
                // When several rows share a hash, the one with the highest CD_ID is kept. Older
                // duplicates stay pending and are never reused.
                if (!resultado.TryGetValue(item.DS_HASH, out var existente) || item.CD_ID > existente.CD_ID)
                {
                    resultado[item.DS_HASH] = item;
                }
            }

            return resultado;
        }

        /// <summary>
        /// Acrescenta WITH ENCRYPTION às views e procedures que ainda não o possuem.
        /// </summary>
        private string TratarComando(string item, string command)
        {
            if ((item.TrimStart().StartsWith("CREATE VIEW") || item.TrimStart().StartsWith("ALTER VIEW")) && !item.Contains("WITH ENCRYPTION"))
            {
                // The patterns are "\r\nAS" and " AS \r\n" as UpdateDatabase pads line breaks
                // before splitting. Whichever pattern sits later wins. If neither is found both
                // indexes are -1, and Insert then throws ArgumentOutOfRangeException, which the
                // caller catches and records as a failure of the command.
                command = item.Insert(Math.Max(item.IndexOf("\r \n  AS"), item.IndexOf(" AS  \r \n")), " WITH ENCRYPTION ");
            }
            else if ((item.TrimStart().StartsWith("CREATE PROCEDURE") || item.TrimStart().StartsWith("ALTER PROCEDURE")) && !item.Contains("WITH ENCRYPTION"))
            {
                // Here only "\r\nAS", padded as above, is searched for. A procedure whose AS does
                // not open a line gives -1, and Insert throws.
                command = item.Insert(item.IndexOf("\r \n  AS"), " WITH ENCRYPTION ");
            }

            return command;
        }

        private string GravarLogErro(string version, RepositorioBase repositorio, int contador, string retorno, string data, string diretorioErros, string command, Exception ex)
        {
            // Failures of commands containing "DROP " are not logged and do not change the
            // returned path.
            if (!command.Contains("DROP "))
            {
                var arquivo = Path.Combine(diretorioErros, string.Format("{0}_{1}_{2}.log", version, repositorio.ConexaoBanco.Database, data));

                using (var sw = new StreamWriter(arquivo, true))
                {
                    sw.WriteLine(string.Format("|{0}|{1}| - Comando: {2}", version, contador, command));
                    sw.WriteLine(Environment.NewLine);
                    sw.WriteLine(ex.Message);
                    sw.WriteLine("GO");

                    // The return value becomes the path of the last error file written, or stays
                    // as it was when nothing was logged.
                    retorno = arquivo;
                }
            }

            return retorno;
        }

        private void GravarLogAtualizacao(string version, string nomeBanco, int contador, string command)
        {
            try
            {
                string texto = string.Format("|{0}|{1}| - Comando: {2}", version, contador, command);

                var diretorio = ObterDiretorio();
                // The version here comes from the group key, while LerLog removes underscores from
                // its version, so the two names match only for versions without underscores.
                var arq = Path.Combine(diretorio, string.Format("{0}_{1}.log", version, nomeBanco));

                using (var sw = new StreamWriter(arq, true))
                {
                    sw.WriteLine(texto);
                    sw.WriteLine("GO");
                }
            }
            catch
            {
                // Log é melhor-esforço — nunca derruba a rotina principal
            }
        }

        /// <summary>Obtém o diretório do executável.</summary>
        private string ObterDiretorio()
        {
            string diretorio = Assembly.GetExecutingAssembly().Location;
            diretorio = Path.GetDirectoryName(diretorio);
            diretorio = Path.Combine(diretorio, "LogAtualizacao");

            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            return diretorio + "\\";
        }

        private string ObterDiretorioLogErros()
        {
            string diretorio = Assembly.GetExecutingAssembly().Location;
            diretorio = Path.GetDirectoryName(diretorio);
            diretorio = Path.Combine(diretorio, "LogAtualizacao_Erros");

            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            return diretorio + "\\";
        }

        private void ExecutarComandoBancoLog(string conexao, List<string> listaComandosBancoLog)
        {
            var con = new SqlConnection(conexao);

            try
            {
                con.Open();

                foreach (var item in listaComandosBancoLog)
                {
                    var comando = new SqlCommand(item, con);
                    // A timeout of 0 lets each log command run with no time limit.
                    comando.CommandTimeout = 0;
                    comando.ExecuteNonQuery();
                }
            }
            catch
            {
                // Falhas no banco de log não interrompem a atualização
            }
            finally
            {
                if (con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Hash determinístico do comando SQL (MD5 do texto com apenas trim nas pontas).
        /// </summary>
        private string GerarHash(string script)
        {
            using (var md5 = MD5.Create())
            {
                var normalizado = script.Trim();
                // Lowercase hex with no dashes: 32 characters, which fits DS_HASH NVARCHAR(40).
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(normalizado))).Replace("-", "").ToLower();
            }
        }
        #endregion
    }
}
