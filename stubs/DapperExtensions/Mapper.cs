// Stands in for DapperExtensions.Mapper (DapperExtensions is not served): the class maps that say
// which table and columns an entity is stored in, and which properties are keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DapperExtensions.Mapper
{
    public enum KeyType
    {
        NotAKey,
        Identity,
        Guid,
        Assigned
    }

    public interface IClassMapper
    {
        string TableName { get; }
        IList<PropertyMap> Properties { get; }
    }

    public interface IClassMapper<T> : IClassMapper where T : class
    {
    }

    public class PropertyMap
    {
        public PropertyMap(PropertyInfo propertyInfo)
        {
            PropertyInfo = propertyInfo;
            ColumnName = propertyInfo.Name;
        }

        public PropertyInfo PropertyInfo { get; }
        public string Name => PropertyInfo.Name;
        public string ColumnName { get; private set; }
        public KeyType KeyType { get; private set; }
        public bool Ignored { get; private set; }

        public PropertyMap Column(string columnName)
        {
            ColumnName = columnName;
            return this;
        }

        /// <summary>
        /// Makes even an ignored property a key; DapperExtensions throws ArgumentException there.
        /// </summary>
        public PropertyMap Key(KeyType keyType)
        {
            KeyType = keyType;
            return this;
        }

        /// <summary>
        /// Ignores even a key property; DapperExtensions throws ArgumentException there.
        /// </summary>
        public PropertyMap Ignore()
        {
            Ignored = true;
            return this;
        }
    }

    public class ClassMapper<T> : IClassMapper<T> where T : class
    {
        public ClassMapper()
        {
            TableName = typeof(T).Name;
            Properties = new List<PropertyMap>();
        }

        public string TableName { get; protected set; }
        public IList<PropertyMap> Properties { get; }

        public virtual void Table(string tableName)
        {
            TableName = tableName;
        }

        protected PropertyMap Map(Expression<Func<T, object>> expression)
        {
            return Map(ObterPropriedade(expression));
        }

        protected PropertyMap Map(PropertyInfo propertyInfo)
        {
            var map = new PropertyMap(propertyInfo);
            Properties.Add(map);
            return map;
        }

        /// <summary>
        /// Maps every property not mapped yet; with no key declared, a property named "Id" (else the
        /// first one ending in "id") becomes the key: Identity for integers, Guid for Guid.
        /// </summary>
        protected virtual void AutoMap()
        {
            bool temChave = Properties.Any(p => p.KeyType != KeyType.NotAKey);
            PropertyMap chave = null;

            foreach (var propriedade in typeof(T).GetProperties())
            {
                if (Properties.Any(p => p.Name.Equals(propriedade.Name, StringComparison.OrdinalIgnoreCase))) continue;

                var map = Map(propriedade);

                if (temChave) continue;
                if (string.Equals(propriedade.Name, "id", StringComparison.OrdinalIgnoreCase)) chave = map;
                if (chave == null && propriedade.Name.EndsWith("id", true, CultureInfo.InvariantCulture)) chave = map;
            }

            if (chave != null)
            {
                Type tipo = Nullable.GetUnderlyingType(chave.PropertyInfo.PropertyType) ?? chave.PropertyInfo.PropertyType;
                chave.Key(tipo == typeof(Guid) ? KeyType.Guid
                    : tipo == typeof(int) || tipo == typeof(long) || tipo == typeof(short) || tipo == typeof(byte) ? KeyType.Identity
                    : KeyType.Assigned);
            }
        }

        internal static PropertyInfo ObterPropriedade(LambdaExpression expression)
        {
            Expression corpo = expression.Body;
            if (corpo is UnaryExpression unaria) corpo = unaria.Operand;
            return (PropertyInfo)((MemberExpression)corpo).Member;
        }
    }

    /// <summary>The map used for an entity whose assembly holds no ClassMapper of its own.</summary>
    public class AutoClassMapper<T> : ClassMapper<T> where T : class
    {
        public AutoClassMapper()
        {
            AutoMap();
        }
    }
}
