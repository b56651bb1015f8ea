// Stands in for linq2db 3.x's async calls that 6.x moved (LinqToDB.AsyncExtensions is now
// LinqToDB.Async.AsyncExtensions) or reshaped (DataConnection.CloseAsync takes no token): forwards to 6.x.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace LinqToDB
{
    public static class AsyncExtensionsCompat
    {
        public static Task<List<T>> ToListAsync<T>(this IQueryable<T> source, CancellationToken token = default)
            => Async.AsyncExtensions.ToListAsync(source, token);

        public static Task<T> FirstOrDefaultAsync<T>(this IQueryable<T> source, CancellationToken token = default)
            => Async.AsyncExtensions.FirstOrDefaultAsync(source, token);

        public static Task<bool> AnyAsync<T>(this IQueryable<T> source, Expression<Func<T, bool>> predicate, CancellationToken token = default)
            => Async.AsyncExtensions.AnyAsync(source, predicate, token);
    }
}

namespace LinqToDB.Data
{
    public static class DataConnectionCompat
    {
        public static Task CloseAsync(this DataConnection connection, CancellationToken token) => connection.CloseAsync();
    }
}
