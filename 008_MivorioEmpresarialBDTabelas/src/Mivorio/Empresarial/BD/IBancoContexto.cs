/*
 * Declares the database context the table classes are used with. It covers reading by predicate or
 * through composable queries, running raw commands and procedures, and inserting, updating and
 * deleting mapped objects, mostly asynchronously with optional cancellation. It is disposable, and
 * ObterNovaConexao returns another context with the same contract.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;

namespace Mivorio.Empresarial.BD;

public interface IBancoContexto : IDisposable
{
    IBancoContexto ObterNovaConexao();
    void DefinirTimeout(int segundos);

        /// <summary>
        /// Each includes expression points at a property of T, such as a =&gt; a.TiposArmamentos on
        /// Armamento, to be filled along with the match.
        /// </summary>
        T BuscarUmRegistro<T>(Expression<Func<T, bool>> predicate, params Expression<Func<T, object>>[] includes) where T : class;
        Task<T> BuscarUmRegistroAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<T, object>>[] includes) where T : class;
        /// <summary>
        /// These return IQueryable rather than lists, so further Where or Select calls compose onto
        /// the query before it runs.
        /// </summary>
        IQueryable<T> BuscarTodosRegistros<T>() where T : class;
        IQueryable<T> BuscarTodosRegistros<T>(Expression<Func<T, bool>> predicate) where T : class;
        /// <summary>
        /// Here includes receives the table and returns the query to run, such as t =&gt;
        /// t.LoadWith(a =&gt; a.CalibresArmamentos).
        /// </summary>
        Task<IEnumerable<T>> BuscarTodosRegistrosAsync<T>(Expression<Func<T, bool>> predicate, Func<ITable<T>, IQueryable<T>> includes, CancellationToken cancellationToken = default) where T : class;
        Task<List<T>> BuscarTodosRegistrosAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) where T : class;
        Task<List<T>> BuscarTodosRegistrosAsync<T>(CancellationToken cancellationToken = default) where T : class;

        Task FecharConexaoAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// The generic overload returns the command's rows as T, and the plain one returns an int.
        /// </summary>
        Task<List<T>> ExecutarComandoAsync<T>(string comando, CancellationToken cancellationToken = default);

        Task<int> ExecutarComandoAsync(string comando, CancellationToken cancellationToken = default);

        /// <summary>
        /// Unlike the other calls, it takes no cancellation token.
        /// </summary>
        Task<int> ExecuteProcedureAsync(string procedure, DataParameter[] parameters);

        Task<int> InserirAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;
        Task<long> InserirERetornarIdAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;
        Task<long> InserirOuAtualizarObjetoAsync<T>(T objeto, CancellationToken cancellationToken = default) where T : class;
        Task<long> InserirVariosRegistrosAsync<T>(List<T> inserts, CancellationToken cancellationToken = default) where T : class;
        Task<int> AtualizarAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;
        Task<int> DeletarAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;
        Task<bool> VerificarSeRegistroExisteAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) where T : class;
        /// <summary>
        /// Filters by predicate, then projects each row with selector; includes is optional and may
        /// be null.
        /// </summary>
        Task<IEnumerable<TResult>> BuscarProjecaoAsync<T, TResult>(Expression<Func<T, bool>> predicate, Expression<Func<T, TResult>> selector, Func<ITable<T>, IQueryable<T>>? includes = null) where T : class;

}
