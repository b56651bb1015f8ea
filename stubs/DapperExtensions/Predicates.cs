// Stands in for DapperExtensions' predicates (DapperExtensions is not served): conditions on mapped
// properties that become a parameterised WHERE clause.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DapperExtensions.Mapper;
using DapperExtensions.Sql;

namespace DapperExtensions
{
    public enum Operator
    {
        Eq
    }

    public enum GroupOperator
    {
        And
    }

    public interface IPredicate
    {
        string GetSql(SqlGenerator sqlGenerator, IDictionary<string, object> parameters);
    }

    public interface ISort
    {
        string PropertyName { get; }
        bool Ascending { get; }
    }

    public class FieldPredicate<T> : IPredicate where T : class
    {
        public string PropertyName { get; set; }
        public Operator Operator { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// Operator is never read here, so every non-null value becomes an equality test;
        /// DapperExtensions also honours operators such as Gt, Lt and Like.
        /// </summary>
        public string GetSql(SqlGenerator sqlGenerator, IDictionary<string, object> parameters)
        {
            string coluna = sqlGenerator.GetColumnName(DapperExtensions.GetMap(typeof(T)), PropertyName);

            if (Value == null)
                return string.Format("({0} IS NULL)", coluna);

            string parametro = sqlGenerator.Dialect.ParameterPrefix + PropertyName + "_" + parameters.Count;
            parameters.Add(parametro, Value);

            return string.Format("({0} = {1})", coluna, parametro);
        }
    }

    public class PredicateGroup : IPredicate
    {
        public GroupOperator Operator { get; set; }
        public IList<IPredicate> Predicates { get; set; }

        public string GetSql(SqlGenerator sqlGenerator, IDictionary<string, object> parameters)
        {
            var partes = Predicates.Select(p => p.GetSql(sqlGenerator, parameters)).ToList();

            // An empty group matches every row.
            if (partes.Count == 0)
                return "(1=1)";

            return "(" + string.Join(" AND ", partes) + ")";
        }
    }

    public static class Predicates
    {
        public static FieldPredicate<T> Field<T>(Expression<Func<T, object>> expression, Operator op, object value) where T : class
        {
            return new FieldPredicate<T>
            {
                PropertyName = ClassMapper<T>.ObterPropriedade(expression).Name,
                Operator = op,
                Value = value
            };
        }
    }
}
