// Stands in for linq2db 3.x's LinqToDbConnectionOptions, LinqToDbConnectionOptionsBuilder and
// Configuration.Linq.AllowMultipleQuery, which linq2db 6.x dropped: the options are 6.x's DataOptions.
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
    public enum Relationship { OneToOne, OneToMany, ManyToOne }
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
