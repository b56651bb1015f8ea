// Stands in for linq2db 3.x's LinqToDbConnectionOptions, LinqToDbConnectionOptionsBuilder,
// Configuration.Linq.AllowMultipleQuery and the association's Relationship, which linq2db 6.x dropped:
// the options are 6.x's DataOptions.
using System;
using System.Collections;
using System.Data.Common;
using System.Linq.Expressions;
using System.Reflection;
using LinqToDB.Data;

namespace LinqToDB.Configuration
{
    public class LinqToDbConnectionOptions
    {
        public LinqToDbConnectionOptions(DataOptions options) { Options = options; }

        public DataOptions Options { get; }

        public static implicit operator DataOptions(LinqToDbConnectionOptions options) => options.Options;
    }

    public class LinqToDbConnectionOptionsBuilder
    {
        private DataOptions _options = new DataOptions();

        /// <summary>
        /// On Mono only: Mono's DbConnection has async members returning its corlib's ValueTask, which 6.x, built
        /// on System.Threading.Tasks.Extensions' ValueTask, finds and then fails to wrap (mono/mono#20996). The
        /// connections of the providers used here get 6.x's own sync-backed wrapper instead.
        /// </summary>
        static LinqToDbConnectionOptionsBuilder()
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            var linq2db = typeof(DataConnection).Assembly;
            var fabricas = (IDictionary)linq2db.GetType("LinqToDB.Internal.Async.AsyncFactory")
                .GetField("_connectionFactories", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var cn = Expression.Parameter(typeof(DbConnection));
            var fabrica = Expression.Lambda(fabricas.GetType().GetGenericArguments()[1], Expression.New(
                linq2db.GetType("LinqToDB.Internal.Async.AsyncDbConnection").GetConstructor(
                    BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(DbConnection) }, null), cn), cn).Compile();
            foreach (var conexao in new[] { Type.GetType("Npgsql.NpgsqlConnection, Npgsql"), typeof(System.Data.SqlClient.SqlConnection) })
                if (conexao != null)
                    fabricas[conexao] = fabrica;
        }

        /// <summary>
        /// The provider is linq2db's DefaultDataProvider setting (linq2db section of the config file, or
        /// DataConnection.DefaultDataProvider) when one is set, else SQL Server.
        /// </summary>
        public LinqToDbConnectionOptionsBuilder UseSqlServer(string connectionString)
        {
            _options = _options.UseConnectionString(
                string.IsNullOrEmpty(DataConnection.DefaultDataProvider) ? ProviderName.SqlServer : DataConnection.DefaultDataProvider,
                connectionString);
            return this;
        }

        public LinqToDbConnectionOptions Build() => new LinqToDbConnectionOptions(_options);
    }

    public static class LinqCompat
    {
        // 6.x loads LoadWith collections in follow-up queries always, so the 3.x switch has nothing to turn on.
        extension(LinqToDB.Common.Configuration.Linq)
        {
            public static bool AllowMultipleQuery { get => true; set { } }
        }
    }
}

namespace LinqToDB.Mapping
{
    // linq2db 3.x's association kind; 6.x reads the kind from the property type.
    public enum Relationship { OneToOne, OneToMany }
}

namespace LinqToDB.Compat
{
    /// <summary>
    /// linq2db's association with the 3.x Relationship member.
    /// </summary>
    public class AssociationAttribute : LinqToDB.Mapping.AssociationAttribute
    {
        public LinqToDB.Mapping.Relationship Relationship { get; set; }
    }
}
