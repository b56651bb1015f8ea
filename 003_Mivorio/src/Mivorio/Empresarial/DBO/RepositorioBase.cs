using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using Dapper;
using DapperExtensions;
using DapperExtensions.Sql;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Mapper;
using AutoMapper = Slapper.AutoMapper;

namespace Mivorio.Empresarial.DBO
{
    /// <summary>
    /// Repositório base para operações de banco de dados usando Dapper
    /// </summary>
    public class RepositorioBase : IRepositorioBase, IDisposable
    {
        /// <summary>
        /// Transação SQL
        /// </summary>
        private IDbTransaction sqlTransaction;

        /// <summary>
        /// String de conexão com o banco de dados
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// Conexão com o banco de dados
        /// </summary>
        public IDbConnection ConexaoBanco { get; private set; }

        /// <summary>
        /// Tipo do banco de dados
        /// </summary>
        public TipoBanco _tipoBanco { get; private set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public RepositorioBase()
        {
            ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings["Empresarial"];

            DbProviderFactory factory = DbProviderFactories.GetFactory(connectionString.ProviderName);

            ConexaoBanco = factory.CreateConnection();

            string connectionStringDescripted = DecifrarSenhaConnectionString(connectionString);

            ConexaoBanco.ConnectionString = connectionStringDescripted;

            _connectionString = connectionStringDescripted;
        }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="connectionString">String de conexão</param>
        /// <param name="tipoBanco">Tipo do banco de dados</param>
        public RepositorioBase(string connectionString, TipoBanco tipoBanco = TipoBanco.SqlServer)
        {
            _tipoBanco = tipoBanco;

            ConexaoBanco = RetornarConexaoBanco(connectionString, tipoBanco);

            _connectionString = connectionString;
        }

        /// <summary>
        /// Decifra a senha da connection string
        /// </summary>
        /// <param name="connectionString">Connection string original</param>
        /// <returns>Connection string com senha decifrada</returns>
        private string DecifrarSenhaConnectionString(ConnectionStringSettings connectionString)
        {
            StringBuilder stringBuilder = new StringBuilder();

            string[] parameters = connectionString.ConnectionString.Split(';');

            foreach (string parameter in parameters)
            {
                if (parameter.Contains("Password"))
                {
                    stringBuilder.Append($"Password={new CriptografiaServico().Decifra(parameter.Replace("Password=", ""))};");
                }
                else
                {
                    stringBuilder.Append($"{parameter};");
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Retorna a conexão apropriada baseada no tipo de banco
        /// </summary>
        private IDbConnection RetornarConexaoBanco(string connectionString, TipoBanco tipoBanco)
        {
            switch (tipoBanco)
            {
                case TipoBanco.Firebird:
                    return new FbConnection(connectionString);
                
                case TipoBanco.PostgreSQL:
                    DapperExtensions.DapperExtensions.SqlDialect = new PostgreSqlDialect();

                    return new NpgsqlConnection(connectionString);
                
                default:
                    return ConexaoSqlServer(connectionString);
            }
        }

        /// <summary>
        /// Retorna conexão SQL Server
        /// </summary>
        private IDbConnection ConexaoSqlServer(string connectionString)
        {
            DapperExtensions.DapperExtensions.SqlDialect = new SqlServerDialect();
            
            return new SqlConnection(connectionString);
        }

        private void OpenConnection()
        {
            // The dialect of DapperExtensions is global: each use takes that of this repository's database.
            DapperExtensions.DapperExtensions.SqlDialect = _tipoBanco == TipoBanco.PostgreSQL ? (ISqlDialect)new PostgreSqlDialect() : new SqlServerDialect();

            if (ConexaoBanco.State == ConnectionState.Closed && ConexaoBanco.State != ConnectionState.Open)
            {
                ConexaoBanco.Open();
            }
        }

        /// <summary>
        /// Testa a conexão com o banco de dados
        /// </summary>
        public bool TestarConexao()
        {
            try
            {
                ConexaoBanco.Open();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void CloseConnection()
        {
            if (ConexaoBanco.State == ConnectionState.Open)
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
            }
        }

        /// <summary>
        /// Obtém o nome da tabela da entidade
        /// </summary>
        private string ObterNomeTabela<T>()
        {
            object[] attributes = typeof(T).GetCustomAttributes(false);
        
            var tableAttribute = attributes.FirstOrDefault() as TableAttribute;

            return tableAttribute?.Name;
        }

        /// <summary>
        /// Busca um registro por query usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="codigo">Código do registro</param>
        /// <returns>Entidade encontrada</returns>
        public T BuscarPorQueryGerador<T>(int codigo)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecao<T>(codigo));
        }

        /// <summary>
        /// Busca um registro por filtro usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="filtro">Filtro SQL</param>
        /// <returns>Entidade encontrada</returns>
        public T BuscarPorQueryGerador<T>(string filtro)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecaoControles<T>(filtro));
        }

        /// <summary>
        /// Busca um registro por query com join usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="filtro">Filtro SQL</param>
        /// <param name="join">Join SQL</param>
        /// <param name="camposJoin">Lista de campos do join</param>
        /// <returns>Entidade encontrada</returns>
        public T BuscarPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin = null)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecaoControlesComJoin<T>(filtro, join, camposJoin));
        }

        /// <summary>
        /// Altera um registro na base de dados usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser alterada</param>
        /// <param name="filtro">Filtro para identificar o registro</param>
        public void Alterar<T>(T entidade, string filtro = "")
        {
            Query(new GeradorSql().GerarSqlAlteracaoControles(entidade, filtro));
        }

        /// <summary>
        /// Executa um comando direto no banco de dados
        /// </summary>
        /// <param name="comando">Definição do comando</param>
        public void ExecutarComandoDireto(CommandDefinition comando)
        {
            ConexaoBanco.Execute(comando);
        }

        /// <summary>
        /// Abre uma transação
        /// </summary>
        public void AbrirTransacao()
        {
            OpenConnection();
            sqlTransaction = ConexaoBanco?.BeginTransaction();
        }

        /// <summary>
        /// Confirma a transação
        /// </summary>
        public void Commit()
        {
            sqlTransaction?.Commit();
            sqlTransaction = null;
        }

        /// <summary>
        /// Desfaz a transação
        /// </summary>
        public void RollBack()
        {
            sqlTransaction?.Rollback();
            sqlTransaction = null;
        }

        /// <summary>
        /// Executa uma query
        /// </summary>
        /// <param name="query">Query SQL</param>
        public void Query(string query)
        {
            OpenConnection();

            ConexaoBanco.Query(query, transaction: sqlTransaction, commandTimeout: 0);
        }

        /// <summary>
        /// Busca registros com joins
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="sqlWhere">Cláusula WHERE</param>
        /// <param name="join">Cláusula JOIN</param>
        /// <param name="fields">Campos a serem selecionados</param>
        /// <returns>Entidade encontrada</returns>
        public T BuscarComJoins<T>(string sqlWhere = null, string join = null, params string[] fields)
        {
            OpenConnection();

            var sql = "SELECT " + string.Join(",", fields) + " FROM " + ObterNomeTabela<T>() + " " + join + " " + sqlWhere;

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.QueryFirstOrDefault<T>(sql, transaction: sqlTransaction, commandTimeout: 0);
        }

        /// <summary>
        /// Busca um registro
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="sqlWhere">Cláusula WHERE</param>
        /// <returns>Entidade encontrada</returns>
        public T Buscar<T>(string sqlWhere = null)
        {
            OpenConnection();

            var sql = "SELECT * FROM " + ObterNomeTabela<T>() + " " + sqlWhere;

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.QueryFirstOrDefault<T>(sql, transaction: sqlTransaction);
        }

        /// <summary>
        /// Busca um registro pelo código
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="id">Código do registro</param>
        /// <returns>Entidade encontrada</returns>
        public T Buscar<T>(int id) where T : class
        {
            OpenConnection();

            return ConexaoBanco.Get<T>(id, sqlTransaction);
        }

        /// <summary>
        /// Busca um registro por query
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="query">Query SQL</param>
        /// <returns>Entidade encontrada</returns>
        public T BuscarPorQuery<T>(string query)
        {
            int tentativa = 0;

            while (true)
            {
                try
                {
                    OpenConnection();

                    DefaultTypeMap.MatchNamesWithUnderscores = true;

                    return ConexaoBanco.QueryFirstOrDefault<T>(query, transaction: sqlTransaction);
                }
                catch (InvalidOperationException ex) when (ex.Message.Contains("Já existe um DataReader aberto"))
                {
                    Thread.Sleep(250);

                    if (tentativa == 25) throw new InvalidOperationException($"{ex.Message}. Tentativas: {tentativa}");
                }
                catch (NullReferenceException)
                {
                    return default;
                }
                catch (Exception ex)
                {
                    throw new Exception($"{ex.Message}. Tentativas: {tentativa}");
                }

                tentativa += 1;
            }
        }

        /// <summary>
        /// Busca um registro por query (retorna dynamic)
        /// </summary>
        /// <param name="query">Query SQL</param>
        /// <returns>Resultado dinâmico</returns>
        public dynamic BuscarPorQuery(string query)
        {
            try
            {
                OpenConnection();

                DefaultTypeMap.MatchNamesWithUnderscores = true;

                return ConexaoBanco.QueryFirstOrDefault(query, transaction: sqlTransaction);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Busca todos os registros por query (retorna dynamic)
        /// </summary>
        /// <param name="query">Query SQL</param>
        /// <returns>Resultados dinâmicos</returns>
        public dynamic BuscarTodosPorQuery(string query)
        {
            OpenConnection();

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            if (query.Trim() != "")
            {
                return ConexaoBanco.Query(query, transaction: sqlTransaction);
            }

            return null;
        }

        /// <summary>
        /// Busca todos os registros por query com mapeamento automático
        /// </summary>
        /// <typeparam name="T">Tipo da entidade principal</typeparam>
        /// <typeparam name="U">Tipo da entidade relacionada</typeparam>
        /// <param name="query">Query SQL</param>
        /// <param name="pk">Chave primária</param>
        /// <param name="fk">Chave estrangeira</param>
        /// <returns>Lista de entidades</returns>
        public List<T> BuscarTodosPorQuery<T, U>(string query, string pk, string fk)
        {
            OpenConnection();

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            IEnumerable<object> result = ConexaoBanco.Query<object>(query, transaction: sqlTransaction);

            Slapper.AutoMapper.Cache.ClearAllCaches();

            AutoMapper.Configuration.AddIdentifier(typeof(T), pk);
            AutoMapper.Configuration.AddIdentifier(typeof(U), fk);

            return AutoMapper.MapDynamic<T>(result, true).ToList();
        }

        /// <summary>
        /// Busca todos os registros por query
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="query">Query SQL</param>
        /// <returns>Lista de entidades</returns>
        public IEnumerable<T> BuscarTodosPorQuery<T>(string query)
        {
            OpenConnection();

            if (query.Trim() == "") return new List<T>();

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.Query<T>(query, transaction: sqlTransaction);
        }

        /// <summary>
        /// Busca todos os registros por query com parâmetros (@nome)
        /// </summary>
        public IEnumerable<T> BuscarTodosPorQuery<T>(string query, object parametros)
        {
            OpenConnection();

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.Query<T>(query, parametros, transaction: sqlTransaction);
        }

        /// <summary>
        /// Busca todos os registros por filtro usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="filtro">Filtro SQL</param>
        /// <returns>Lista de entidades</returns>
        public IEnumerable<T> BuscarTodosPorQueryGerador<T>(string filtro)
        {
            return BuscarTodosPorQuery<T>(new GeradorSql().GerarSqlSelecaoControles<T>(filtro));
        }

        /// <summary>
        /// Busca todos os registros por filtro com join usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="filtro">Filtro SQL</param>
        /// <param name="join">Join SQL</param>
        /// <param name="camposJoin">Lista de campos do join</param>
        /// <returns>Lista de entidades</returns>
        public IEnumerable<T> BuscarTodosPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin = null)
        {
            return BuscarTodosPorQuery<T>(new GeradorSql().GerarSqlSelecaoControlesComJoin<T>(filtro, join, camposJoin));
        }

        /// <summary>
        /// Busca todos os registros
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="sqlWhere">Cláusula WHERE</param>
        /// <returns>Lista de entidades</returns>
        public IEnumerable<T> BuscarTodos<T>(string sqlWhere = null)
        {
            OpenConnection();

            var sql = "SELECT * FROM " + ObterNomeTabela<T>() + " " + sqlWhere;

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.Query<T>(sql, transaction: sqlTransaction);
        }

        public IEnumerable<T> BuscarTodos<T>(IPredicate predicate) where T : class
        {
            OpenConnection();

            return ConexaoBanco.GetList<T>(predicate, null, sqlTransaction);
        }
        /// <summary>
        /// Busca todos os registros com joins
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="sqlWhere">Cláusula WHERE</param>
        /// <param name="join">Cláusula JOIN</param>
        /// <param name="fields">Campos a serem selecionados</param>
        /// <returns>Lista de entidades</returns>
        public IEnumerable<T> BuscarTodos<T>(string sqlWhere = null, string join = null, params string[] fields)
        {
            OpenConnection();

            var sql = "SELECT " + string.Join(",", fields) + " FROM " + ObterNomeTabela<T>() + " " + join + " " + sqlWhere;

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.Query<T>(sql, transaction: sqlTransaction);
        }

        /// <summary>
        /// Executa stored procedure
        /// </summary>
        /// <param name="nomeProcedure">Nome da procedure</param>
        /// <returns>Número de linhas afetadas</returns>
        public int ExecutarProcedure(string nomeProcedure)
        {
            return ExecutarProcedure(nomeProcedure, null);
        }

        /// <summary>
        /// Executa stored procedure com parâmetros
        /// </summary>
        /// <param name="nomeProcedure">Nome da procedure</param>
        /// <param name="parametros">Parâmetros da procedure</param>
        /// <returns>Número de linhas afetadas</returns>
        public int ExecutarProcedure(string nomeProcedure, DynamicParameters parametros)
        {
            OpenConnection();

            return ConexaoBanco.Execute(nomeProcedure, parametros, transaction: sqlTransaction, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Conta registros que atendem ao predicado
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="predicate">Condição para contagem</param>
        /// <returns>Número de registros</returns>
        public int Count<T>(IPredicate predicate) where T : class
        {
            OpenConnection();

            return ConexaoBanco.Count<T>(predicate, sqlTransaction);
        }

        /// <summary>
        /// Insere um registro
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser inserida</param>
        /// <returns>Número de linhas afetadas</returns>
        public int Inserir<T>(T entidade) where T : class
        {
            OpenConnection();

            int linhasAfetadas = 0;

            int.TryParse(ConexaoBanco.Insert(entidade, sqlTransaction).ToString(), out linhasAfetadas);

            return linhasAfetadas;
        }

        /// <summary>
        /// Insere um registro por query
        /// </summary>
        /// <param name="query">Query SQL</param>
        /// <returns>Número de linhas afetadas</returns>
        public int Inserir(string query)
        {
            int tentativa = 0;

            while (true)
            {
                try
                {
                    OpenConnection();

                    return ConexaoBanco.Query<int>(query + "; select cast(scope_identity() as int)", transaction: sqlTransaction).First();
                }
                catch (InvalidOperationException ex) when (ex.Message.Contains("Já existe um DataReader aberto"))
                {
                    Thread.Sleep(250);

                    if (tentativa == 25) throw new InvalidOperationException($"{ex.Message}. Tentativas: {tentativa}");
                }
                catch(Exception ex)
                {
                    throw new Exception($"{ex.Message}. Tentativas: {tentativa}");
                }

                tentativa += 1;
            }
            
        }

        /// <summary>
        /// Atualiza um registro
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser atualizada</param>
        public void Atualizar<T>(T entidade) where T : class
        {
            OpenConnection();

            ConexaoBanco.Update(entidade, transaction: sqlTransaction);
        }

        /// <summary>
        /// Exclui um registro
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser excluída</param>
        public void Excluir<T>(T entidade) where T : class
        {
            OpenConnection();

            ConexaoBanco.Delete(entidade, sqlTransaction);
        }

        /// <summary>
        /// Executa comando SQL
        /// </summary>
        /// <param name="comandoSQL">Comando SQL</param>
        /// <returns>Número de linhas afetadas</returns>
        public int ExecutarComando(string comandoSQL)
        {
            if (comandoSQL.Trim() == "") return 0;

            OpenConnection();

            var command = ConexaoBanco.CreateCommand();

            command.Connection = ConexaoBanco;

            command.Transaction = sqlTransaction;

            command.CommandText = comandoSQL;

            command.CommandTimeout = 0;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert por comando SQL
        /// </summary>
        /// <param name="comandoSQL">Comando SQL</param>
        /// <returns>Número de linhas afetadas</returns>
        public int Insert(string comandoSQL)
        {
            if (comandoSQL.Trim() == "") return -1;

            OpenConnection();

            var command = ConexaoBanco.CreateCommand();

            command.Connection = ConexaoBanco;

            command.Transaction = sqlTransaction;

            command.CommandText = comandoSQL;

            command.CommandTimeout = 0;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Executa comando SQL e retorna valor inteiro
        /// </summary>
        /// <param name="comandoSQL">Comando SQL</param>
        /// <returns>Valor retornado</returns>
        public int Executar(string comandoSQL)
        {
            if (comandoSQL.Trim() == "") return 0;

            OpenConnection();

            var command = ConexaoBanco.CreateCommand();

            command.Connection = ConexaoBanco;

            command.Transaction = sqlTransaction;

            command.CommandText = comandoSQL;

            int.TryParse(command.ExecuteScalar()?.ToString(), out var retorno);

            return retorno;
        }
        
        /// <summary>
        /// Busca o maior valor de um campo numérico
        /// </summary>
        /// <param name="campo">Nome do campo</param>
        /// <param name="tabela">Nome da tabela</param>
        /// <param name="sqlWhere">Cláusula WHERE opcional</param>
        /// <returns>Maior valor + 1</returns>
        public long BuscaMaxItem(string campo, string tabela, string sqlWhere)
        {
            OpenConnection();

            var sql = "SELECT ISNULL(MAX(" + campo + "),0) AS MAX FROM " + tabela + " " + (sqlWhere == "" ? "" : "WHERE " + sqlWhere);

            DefaultTypeMap.MatchNamesWithUnderscores = true;

            return ConexaoBanco.Query<long>(sql, transaction: sqlTransaction).FirstOrDefault() + 1;
        }

        /// <summary>
        /// Fecha a conexão com o banco de dados
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
        }

        /// <summary>
        /// Obtém a string de conexão
        /// </summary>
        /// <returns>String de conexão</returns>
        public string ObterConnectionString()
        {
            return _connectionString;
        }

        /// <summary>
        /// Insere um registro usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser inserida</param>
        /// <returns>Número de linhas afetadas</returns>
        public int InserirGerador<T>(T entidade) where T : class
        {
            return Inserir(new GeradorSql().GerarSqlInsercaoControles(entidade));
        }

        /// <summary>
        /// Exclui um registro usando o gerador de SQL
        /// </summary>
        /// <typeparam name="T">Tipo da entidade</typeparam>
        /// <param name="entidade">Entidade a ser excluída</param>
        /// <param name="filtro">Filtro para identificar o registro</param>
        public void ExcluirGerador<T>(T entidade, string filtro = "")
        {
            Query(new GeradorSql().GerarSqlExclusao(entidade, filtro));
        }
    }
}
