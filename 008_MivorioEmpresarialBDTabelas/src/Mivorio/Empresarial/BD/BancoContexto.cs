/*
 * Wraps one LinqToDB DataConnection and exposes it through the base class and IBancoContexto as
 * insert, update, delete, query, raw SQL, stored procedure and bulk copy calls, most in both
 * synchronous and asynchronous forms. Every instance method goes through the single connection
 * created in the constructor, so calls on one instance share its timeout, its open or closed state
 * and its disposal. Table queries come back as deferred IQueryable objects that must be consumed
 * before Dispose. The insert-or-update methods find the key by reflection and choose insert or
 * update from its value, and ObterNovaConexao builds a separate instance from the same connection
 * string.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Configuration;
using LinqToDB.Data;
using LinqToDB.Mapping;

#endregion

namespace Mivorio.Empresarial.BD;

/// <summary>
/// Disposing an instance disposes its connection, and the class declares no finalizer, so callers
/// should dispose it, for example with a using block.
/// </summary>
public class BancoContexto : BancoContextoBase, IBancoContexto, IDisposable
{
    /// <summary>
    /// Owned by this instance from construction until Dispose and never reassigned, so every method
    /// below works on the same connection.
    /// </summary>
    private readonly DataConnection _conexao;

    public BancoContexto(LinqToDbConnectionOptions stringConexao)
    {
            // This is a process-wide LinqToDB setting, not a per-connection one, so constructing
            // any instance lets queries with loaded child collections be split into several SQL
            // queries for every connection in the process.
            LinqToDB.Common.Configuration.Linq.AllowMultipleQuery = true;
            _conexao = new DataConnection(stringConexao);
        }

    /// <summary>
    /// Opens a throwaway connection and runs SELECT 1 to prove that the server, database and
    /// credentials work. It returns nothing on success and turns each failure into an
    /// InvalidOperationException with a message for the cause, keeping the original as
    /// InnerException.
    /// </summary>
    public static void TestarConnectionString(LinqToDbConnectionOptions options)
    {
        DataConnection dataConnection = null;

        try
        {
            dataConnection = new DataConnection(options);
            dataConnection.Execute("SELECT 1");
        }
        catch (SqlException ex) when (ex.Number == 18456)
        {
            // The filtered catches are tried from top to bottom, so a SqlException with one of the
            // listed numbers gets its specific message before the general SqlException handler is
            // reached.
            throw new InvalidOperationException(
                "Falha na autenticação. Verifique usuário e senha do banco de dados.", ex);
        }
        catch (SqlException ex) when (ex.Number == 4060)
        {
            throw new InvalidOperationException("Banco de dados especificado não existe ou está inacessível.", ex);
        }
        catch (SqlException ex) when (ex.Number == 53 || ex.Number == -1)
        {
            // Both numbers lead to the same server-not-found message.
            throw new InvalidOperationException(
                   "Servidor SQL não encontrado. Verifique se o servidor está online e acessível na rede.",
                   ex);
        }
        catch (SqlException ex)
        {
            throw new InvalidOperationException(
                $"Erro ao testar a conexão com o banco de dados.\nSQL Server retornou: {ex.Message}",
                ex);
        }
        catch (Exception ex)
        {
            // Any exception that is not a SqlException ends up here.
            throw new InvalidOperationException(
                $"Erro inesperado ao testar a conexão com o banco de dados: {ex.Message}", ex);
        }
        finally
        {
            // Runs on both success and failure. The null check covers the case where the
            // DataConnection constructor itself threw.
            dataConnection?.Dispose();
        }
    }

    public override void Atualizar<T>(T entidade)
    {
            // The row is matched by its mapped primary key. The affected-row count from Update is
            // not passed on.
            _conexao.Update(entidade);
        }

    public override IQueryable<T> BuscarTodosRegistros<T>()
    {
        // Deferred: nothing is read until the query is enumerated, and that must happen before
        // this context is disposed.
        return _conexao.GetTable<T>();
    }

    public override IQueryable<T> BuscarTodosRegistros<T>(Expression<Func<T, bool>> predicate)
    {
        return _conexao.GetTable<T>().Where(predicate);
    }

    /// <summary>
    /// Filters by the predicate and adds one LoadWith per include so the related data arrives with
    /// the entity. A null or empty includes array just skips eager loading.
    /// </summary>
    public T BuscarUmRegistro<T>(
        Expression<Func<T, bool>> predicate,
        params Expression<Func<T, object>>[] includes)
        where T : class
    {
        var query = _conexao.GetTable<T>()
            .Where(predicate);

        // Aplica os includes dinamicamente

        if (includes != null && includes.Length != 0)
            foreach (var include in includes)
                query = query.LoadWith(include);

        // With no ordering, the database decides which row comes first when several match. Returns
        // null when none match, because T is a class.
        return query.FirstOrDefault();
    }

    public override void DefinirTimeout(int segundos)
    {
            // Applies to every later command on this connection only. An instance made by
            // ObterNovaConexao starts without this timeout.
            _conexao.CommandTimeout = segundos;
        }

    public override void Deletar<T>(T entidade)
    {
            _conexao.Delete(entidade);
        }

    public void Dispose()
    {
        _conexao.Dispose();
    }

    public override IQueryable<T> ExecutarComando<T>(string comando)
    {
        // Returns a deferred query whose source is the given SQL text. Further LINQ calls are
        // composed around it, and nothing runs until enumeration.
        return _conexao.FromSql<T>(comando);
    }

    public override int ExecutarComando(string comando)
    {
        return _conexao.Execute(comando);
    }

    public override int ExecutarComandoComParametro(string comando, params DataParameter[] parameters)
    {
        return _conexao.Execute(comando, parameters);
    }

    public override IEnumerable<T> ExecutarConsulta<T>(string comando)
    {
        return _conexao.Query<T>(comando);
    }

    public override int ExecuteProcedure(string procedure, DataParameter[] parameters)
    {
        return _conexao.ExecuteProc(procedure, parameters);
    }

    public override void FecharConexao()
    {
            _conexao.Close();
        }
        
        public override void Inserir<T>(T entidade)
        {
            try
            {
                // The catch passes any failure on to the caller.
                _conexao.Insert(entidade);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        public override long InserirERetornarId<T>(T entidade)
        {
            // Returns the identity value the database generated for the new row, widened to long.
            return _conexao.InsertWithInt64Identity(entidade);
        }

        /// <summary>
        /// A null or zero key inserts the row and returns the new identity. Otherwise it updates
        /// the row and returns the existing key. Only the first property whose Column attribute has
        /// IsPrimaryKey is used, so a key marked only by another attribute or by fluent mapping is
        /// not found and leads to the exception below. For example, Id = 0 is inserted and returns
        /// the 42 the database assigns, while Id = 42 is updated and returns 42.
        /// </summary>
        public override long InserirOuAtualizarObjeto<T>(T objeto)
        {
            // Obtém a chave primária do objeto
            var propriedadeChavePrimaria = typeof(T)
                .GetProperties()
                .FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>()?.IsPrimaryKey ?? false);

            if (propriedadeChavePrimaria == null)
                throw new InvalidOperationException("A chave primária não foi definida na classe.");

            // Obtém o valor da chave primária
            var valorChavePrimaria = propriedadeChavePrimaria.GetValue(objeto);

            // Verifica se a chave primária é nula ou zero
            if (valorChavePrimaria == null || (valorChavePrimaria is int && (int)valorChavePrimaria == 0) ||
                (valorChavePrimaria is long && (long)valorChavePrimaria == 0))
                return InserirERetornarId(objeto);

                // The key is treated as new only when it is null, int 0 or long 0. Any other key
                // type, such as Guid or short, always goes to the update path.
                // A key type other than int or long throws here, before the row is changed.
                var chaveExistente = valorChavePrimaria is int i ? i : valorChavePrimaria is long l ? l : throw new InvalidOperationException("Não foi possível determinar a chave primária do objeto.");
                // This is the synchronous update, so the row count is not checked. The returned
                // key is the value already on the object.
                Atualizar(objeto);
                return chaveExistente;
        }
        
        public override async Task<long> InserirVariosRegistrosAsync<T>(
            List<T> inserts,
            CancellationToken cancellationToken = default)
        {
            // The whole list goes through LinqToDB bulk copy, and the result is the number of rows
            // it reports as copied.
            var bulkCopyResult = await _conexao.BulkCopyAsync(inserts, cancellationToken);
            return bulkCopyResult.RowsCopied;
        }

        public override long InserirVariosRegistros<T>(List<T> inserts)
        {
            return _conexao.BulkCopy(inserts).RowsCopied;
        }

        /// <summary>
        /// The options carry only the connection string and the SQL Server provider. The new
        /// instance has its own connection, none of this instance's timeout, and must be disposed
        /// by its caller.
        /// </summary>
        public override BancoContexto ObterNovaConexao()
        {
            var builder = new LinqToDbConnectionOptionsBuilder();
            builder.UseSqlServer(_conexao.ConnectionString);
            return new BancoContexto(builder.Build());
        }

        public override string ObterStringConexao()
        {
            return _conexao.ConnectionString;
        }

        public override ITable<T> ObterTabela<T>()
        {
            return _conexao.GetTable<T>();
        }

        public override bool TestarConexao()
        {
            try
            {
                // Reports only whether the connection is open right now. Any exception while
                // reading the state yields false.
                return _conexao.Connection.State == ConnectionState.Open;
            }
            catch
            {
                return false;
            }
        }

        #region Métodos Async

        public override async Task<int> AtualizarAsync<T>(
            T entidade,
            CancellationToken cancellationToken = default)
        {
            return await _conexao.UpdateAsync(entidade, token: cancellationToken);
        }

        /// <summary>
        /// The optional includes delegate wraps the table, for example with LoadWith, before
        /// filtering. A null predicate projects every row. The selector is part of the query, so
        /// only projected values are read, and no cancellation token is passed.
        /// </summary>
        public async Task<IEnumerable<TResult>> BuscarProjecaoAsync<T, TResult>(
            Expression<Func<T, bool>> predicate,
            Expression<Func<T, TResult>> selector,
            Func<ITable<T>, IQueryable<T>> includes = null)
            where T : class
        {
            IQueryable<T> query = includes != null
                ? includes(_conexao.GetTable<T>())
                : _conexao.GetTable<T>();

            if (predicate != null) query = query.Where(predicate);

            return await query.Select(selector).ToListAsync();
        }

        public async Task<IEnumerable<T>> BuscarTodosRegistrosAsync<T>(
            Expression<Func<T, bool>> predicate, Func<ITable<T>, IQueryable<T>> includes,
            CancellationToken cancellationToken = default) where T : class
        {
            // Unlike BuscarProjecaoAsync, includes is called unconditionally here, so it must not
            // be null. Pass t => t when nothing should be loaded.
            return await includes(_conexao.GetTable<T>()).Where(predicate).ToListAsync(cancellationToken);
        }

        public override async Task<List<T>> BuscarTodosRegistrosAsync<T>(
                    Expression<Func<T, bool>> predicate,
                    CancellationToken cancellationToken = default)
        {
            var query = _conexao.GetTable<T>().Where(predicate);

            return await query.ToListAsync(cancellationToken);
        }

        public override async Task<List<T>> BuscarTodosRegistrosAsync<T>(
            CancellationToken cancellationToken = default)
        {
            var query = _conexao.GetTable<T>();

            return await query.ToListAsync(cancellationToken);
        }

        public override async Task<T> BuscarUmRegistroAsync<T>(
            Expression<Func<T, bool>> predicate,
            CancellationToken cancellationToken = default,
            params Expression<Func<T, object>>[] includes)
            where T : class
        {
            var query = _conexao.GetTable<T>()
                .Where(predicate);

            // Aplica os includes dinamicamente
            if (includes != null && includes.Length > 0)
            {
                foreach (var include in includes)
                    query = query.LoadWith(include);
            }

            // The ?? default(T) still gives null when nothing matches, the same result
            // FirstOrDefaultAsync already returns.
            return await query.FirstOrDefaultAsync(cancellationToken) ?? default(T);
        }

        public override async Task<int> DeletarAsync<T>(
            T entidade,
            CancellationToken cancellationToken = default)
        {
            return await _conexao.DeleteAsync(entidade, token: cancellationToken);
        }

        public override async Task<List<T>> ExecutarComandoAsync<T>(
            string comando,
            CancellationToken cancellationToken = default)
        {
            return await _conexao.QueryToListAsync<T>(comando, cancellationToken);
        }

        public override async Task<int> ExecutarComandoAsync(string comando,
            CancellationToken cancellationToken = default)
        {
            return await _conexao.ExecuteAsync(comando, cancellationToken);
        }

        public Task<int> ExecuteProcedureAsync(string procedure, DataParameter[] parameters)
        {
            // Returns LinqToDB's task directly without awaiting it, and takes no cancellation
            // token.
            return _conexao.ExecuteProcAsync(procedure, parameters);
        }

        public override async Task FecharConexaoAsync(CancellationToken cancellationToken = default)
        {
            await _conexao.CloseAsync(cancellationToken);
        }

        public override async Task<int> InserirAsync<T>(T entidade, CancellationToken cancellationToken = default)
        {
            return await _conexao.InsertAsync(entidade, token: cancellationToken);
        }
        public override async Task<long> InserirERetornarIdAsync<T>
        (T entidade, CancellationToken cancellationToken = default)
        {
            return await _conexao.InsertWithInt64IdentityAsync(entidade, token: cancellationToken);
        }

        /// <summary>
        /// The zero check compares against a boxed int and a boxed long. A boxed short 0 equals
        /// neither, so a short key of 0 goes down the update path and 0 is returned. Unlike the
        /// synchronous version, any other IConvertible key is converted instead of rejected.
        /// </summary>
        public override async Task<long> InserirOuAtualizarObjetoAsync<T>(
            T objeto,
            CancellationToken cancellationToken = default)
        {
            // Obtém a chave primária do objeto
            var primaryKeyProperty = typeof(T)
                .GetProperties()
                .FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>()?.IsPrimaryKey ?? false);

            // If no primary key is found, this throws, as the synchronous version does.
            if (primaryKeyProperty == null)
                throw new InvalidOperationException("A chave primária não foi definida na classe.");

            // Obtém o valor da chave primária
            var primaryKeyValue = primaryKeyProperty.GetValue(objeto);

            // Verifica se a chave primária é nula ou zero
            if (primaryKeyValue == null || primaryKeyValue.Equals(0) || primaryKeyValue.Equals(0L))
            {
                // Inserir o objeto e retornar o ID gerado
                return await InserirERetornarIdAsync(objeto, cancellationToken);
            }

            // Convert.ToInt64 accepts any IConvertible key, but it throws for a Guid, and it does
            // so before the update is applied.
            var chaveExistente = Convert.ToInt64(primaryKeyValue);
            // Atualiza o objeto e retorna a chave primária existente
            await AtualizarAsync(objeto, cancellationToken);
            return chaveExistente;
        }
        
        
        /// <summary>
        /// The explicit interface member forwards to the public method, so class callers get the
        /// concrete BancoContexto type and interface callers get IBancoContexto.
        /// </summary>
        IBancoContexto IBancoContexto.ObterNovaConexao()
        {
            return ObterNovaConexao();
        }
        public override async Task<bool> VerificarSeRegistroExisteAsync<T>(
            Expression<Func<T, bool>> predicate,
            CancellationToken cancellationToken = default)
        {
            // Asks the database only whether any row matches, without loading the rows.
            return await _conexao.GetTable<T>().AnyAsync(predicate, cancellationToken);
        }


        #endregion Métodos Async
    }
