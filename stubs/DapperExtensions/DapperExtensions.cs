// Stands in for DapperExtensions (not served): the IDbConnection extension methods the code calls
// (Get, GetList, Count, Insert, Update, Delete), which build their SQL from the entity's class map
// and run it through Dapper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Dapper;
using DapperExtensions.Mapper;
using DapperExtensions.Sql;

namespace DapperExtensions
{
    public static class DapperExtensions
    {
        private static readonly ConcurrentDictionary<Type, IClassMapper> _mapas = new ConcurrentDictionary<Type, IClassMapper>();

        /// <summary>Dialect of every call that follows; SQL Server unless the caller sets another.</summary>
        public static ISqlDialect SqlDialect { get; set; } = new SqlServerDialect();

        private static SqlGenerator Gerador => new SqlGenerator(SqlDialect);

        /// <summary>
        /// The ClassMapper of T found in T's own assembly, else a map of all its properties.
        /// </summary>
        public static IClassMapper GetMap(Type tipoEntidade)
        {
            return _mapas.GetOrAdd(tipoEntidade, tipo =>
            {
                Type[] tipos;
                try { tipos = tipo.Assembly.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { tipos = ex.Types.Where(t => t != null).ToArray(); }

                Type interfaceMapa = typeof(IClassMapper<>).MakeGenericType(tipo);
                Type tipoMapa = tipos.SingleOrDefault(t => !t.IsAbstract && !t.IsGenericTypeDefinition && interfaceMapa.IsAssignableFrom(t))
                    ?? typeof(AutoClassMapper<>).MakeGenericType(tipo);

                return (IClassMapper)Activator.CreateInstance(tipoMapa);
            });
        }

        public static T Get<T>(this IDbConnection connection, dynamic id, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            IClassMapper map = GetMap(typeof(T));
            // Exactly one key is needed here, as Single throws otherwise; DapperExtensions also
            // accepts an object holding the values of several keys.
            PropertyMap chave = map.Properties.Single(p => !p.Ignored && p.KeyType != KeyType.NotAKey);

            var parametros = new Dictionary<string, object> { { chave.Name, (object)id } };
            string sql = Gerador.Select(map, null, null, parametros) + " WHERE " + Gerador.ChavesIguais(map);

            return connection.Query<T>(sql, new DynamicParameters(parametros), transaction, true, commandTimeout).SingleOrDefault();
        }

        public static IEnumerable<T> GetList<T>(this IDbConnection connection, object predicate = null, IList<ISort> sort = null, IDbTransaction transaction = null, int? commandTimeout = null, bool buffered = false) where T : class
        {
            var parametros = new Dictionary<string, object>();
            string sql = Gerador.Select(GetMap(typeof(T)), ObterPredicado(predicate), sort, parametros);

            return connection.Query<T>(sql, new DynamicParameters(parametros), transaction, buffered, commandTimeout);
        }

        public static int Count<T>(this IDbConnection connection, object predicate, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            var parametros = new Dictionary<string, object>();
            string sql = Gerador.Count(GetMap(typeof(T)), ObterPredicado(predicate), parametros);

            return Convert.ToInt32(connection.ExecuteScalar(sql, new DynamicParameters(parametros), transaction, commandTimeout));
        }

        /// <summary>
        /// Inserts the entity and returns its key: the value of a single key (an identity key is read
        /// back from the database and set on the entity), or a dictionary of the keys.
        /// </summary>
        public static dynamic Insert<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            IClassMapper map = GetMap(typeof(T));
            var chaves = map.Properties.Where(p => !p.Ignored && p.KeyType != KeyType.NotAKey).ToList();

            // An empty Guid key gets Guid.NewGuid here, whereas DapperExtensions fills it with a
            // sequential (COMB) Guid.
            foreach (var chave in chaves.Where(p => p.KeyType == KeyType.Guid && Guid.Empty.Equals(p.PropertyInfo.GetValue(entity))))
                chave.PropertyInfo.SetValue(entity, Guid.NewGuid());

            PropertyMap identidade = chaves.FirstOrDefault(p => p.KeyType == KeyType.Identity);
            string sql = Gerador.Insert(map);

            if (identidade == null)
            {
                connection.Execute(sql, entity, transaction, commandTimeout);
            }
            else
            {
                string sqlIdentidade = SqlDialect.GetIdentitySql(map.TableName);
                long valor;

                if (SqlDialect.SupportsMultipleStatements)
                {
                    valor = connection.Query<long>(sql + ";" + sqlIdentidade, entity, transaction, true, commandTimeout).First();
                }
                else
                {
                    connection.Execute(sql, entity, transaction, commandTimeout);
                    valor = connection.Query<long>(sqlIdentidade, null, transaction, true, commandTimeout).First();
                }

                Type tipo = Nullable.GetUnderlyingType(identidade.PropertyInfo.PropertyType) ?? identidade.PropertyInfo.PropertyType;
                identidade.PropertyInfo.SetValue(entity, Convert.ChangeType(valor, tipo));
            }

            if (chaves.Count == 1)
                return chaves[0].PropertyInfo.GetValue(entity);

            return chaves.ToDictionary(p => p.Name, p => p.PropertyInfo.GetValue(entity));
        }

        public static bool Update<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            return connection.Execute(Gerador.Update(GetMap(typeof(T))), entity, transaction, commandTimeout) > 0;
        }

        public static bool Delete<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            return connection.Execute(Gerador.Delete(GetMap(typeof(T))), entity, transaction, commandTimeout) > 0;
        }

        /// <summary>
        /// Anything but null or an IPredicate throws in this stub, whereas DapperExtensions turns
        /// the properties of any other object into equality conditions.
        /// </summary>
        private static IPredicate ObterPredicado(object predicate)
        {
            if (predicate == null || predicate is IPredicate)
                return (IPredicate)predicate;

            throw new ArgumentException("The predicate must be an IPredicate.", nameof(predicate));
        }
    }
}
