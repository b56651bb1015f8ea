// Stands in for DapperExtensions.Sql (DapperExtensions is not served): the SQL dialects and the
// generator that writes SELECT/INSERT/UPDATE/DELETE/COUNT from a class map.
using System;
using System.Collections.Generic;
using System.Linq;
using DapperExtensions.Mapper;

namespace DapperExtensions.Sql
{
    public interface ISqlDialect
    {
        char OpenQuote { get; }
        char CloseQuote { get; }
        char ParameterPrefix { get; }
        bool SupportsMultipleStatements { get; }
        string QuoteName(string name);
        string GetIdentitySql(string tableName);
    }

    public abstract class SqlDialectBase : ISqlDialect
    {
        public virtual char OpenQuote => '"';
        public virtual char CloseQuote => '"';
        public virtual char ParameterPrefix => '@';
        public virtual bool SupportsMultipleStatements => true;

        public virtual string QuoteName(string name)
        {
            return OpenQuote + name.Trim(OpenQuote, CloseQuote) + CloseQuote;
        }

        public abstract string GetIdentitySql(string tableName);
    }

    public class SqlServerDialect : SqlDialectBase
    {
        public override char OpenQuote => '[';
        public override char CloseQuote => ']';

        public override string GetIdentitySql(string tableName)
        {
            return "SELECT CAST(SCOPE_IDENTITY() AS BIGINT) AS [Id]";
        }
    }

    /// <summary>PostgreSQL folds unquoted names to lower case, so quoted names are written in lower case.</summary>
    public class PostgreSqlDialect : SqlDialectBase
    {
        public override bool SupportsMultipleStatements => false;

        public override string QuoteName(string name)
        {
            return base.QuoteName(name).ToLowerInvariant();
        }

        public override string GetIdentitySql(string tableName)
        {
            return "SELECT LASTVAL() AS Id";
        }
    }

    public class SqlGenerator
    {
        public SqlGenerator(ISqlDialect dialect)
        {
            Dialect = dialect;
        }

        public ISqlDialect Dialect { get; }

        public string GetTableName(IClassMapper map)
        {
            return Dialect.QuoteName(map.TableName);
        }

        public string GetColumnName(IClassMapper map, string propertyName)
        {
            var propriedade = map.Properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));

            if (propriedade == null)
                throw new ArgumentException(string.Format("Could not find '{0}' in Mapping.", propertyName));

            return Dialect.QuoteName(propriedade.ColumnName);
        }

        /// <summary>
        /// parameters goes unchecked in this stub; DapperExtensions throws ArgumentNullException
        /// when it is null.
        /// </summary>
        public string Select(IClassMapper map, IPredicate predicate, IList<ISort> sort, IDictionary<string, object> parameters)
        {
            var colunas = Colunas(map).Select(p => p.ColumnName == p.Name
                ? Dialect.QuoteName(p.ColumnName)
                : Dialect.QuoteName(p.ColumnName) + " AS " + Dialect.QuoteName(p.Name));

            string sql = "SELECT " + string.Join(", ", colunas) + " FROM " + GetTableName(map) + Onde(predicate, parameters);

            if (sort != null && sort.Count > 0)
                sql += " ORDER BY " + string.Join(", ", sort.Select(s => GetColumnName(map, s.PropertyName) + (s.Ascending ? " ASC" : " DESC")));

            return sql;
        }

        public string Count(IClassMapper map, IPredicate predicate, IDictionary<string, object> parameters)
        {
            return "SELECT COUNT(*) AS " + Dialect.QuoteName("Total") + " FROM " + GetTableName(map) + Onde(predicate, parameters);
        }

        public string Insert(IClassMapper map)
        {
            var colunas = Colunas(map).Where(p => p.KeyType != KeyType.Identity).ToList();

            return string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                GetTableName(map),
                string.Join(", ", colunas.Select(p => Dialect.QuoteName(p.ColumnName))),
                string.Join(", ", colunas.Select(p => Dialect.ParameterPrefix + p.Name)));
        }

        public string Update(IClassMapper map)
        {
            var colunas = Colunas(map).Where(p => p.KeyType == KeyType.NotAKey);

            return string.Format("UPDATE {0} SET {1} WHERE {2}",
                GetTableName(map),
                string.Join(", ", colunas.Select(p => Dialect.QuoteName(p.ColumnName) + " = " + Dialect.ParameterPrefix + p.Name)),
                ChavesIguais(map));
        }

        public string Delete(IClassMapper map)
        {
            return string.Format("DELETE FROM {0} WHERE {1}", GetTableName(map), ChavesIguais(map));
        }

        public string ChavesIguais(IClassMapper map)
        {
            var chaves = Colunas(map).Where(p => p.KeyType != KeyType.NotAKey).ToList();

            if (chaves.Count == 0)
                throw new ArgumentException("At least one Key column must be defined.");

            return string.Join(" AND ", chaves.Select(p => Dialect.QuoteName(p.ColumnName) + " = " + Dialect.ParameterPrefix + p.Name));
        }

        private static IEnumerable<PropertyMap> Colunas(IClassMapper map)
        {
            return map.Properties.Where(p => !p.Ignored);
        }

        private string Onde(IPredicate predicate, IDictionary<string, object> parameters)
        {
            return predicate == null ? string.Empty : " WHERE " + predicate.GetSql(this, parameters);
        }
    }
}
