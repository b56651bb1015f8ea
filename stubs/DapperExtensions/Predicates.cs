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
        Eq,
        Gt,
        Ge,
        Lt,
        Le,
        Like
    }

    public enum GroupOperator
    {
        And,
        Or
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
        public bool Not { get; set; }

        public string GetSql(SqlGenerator sqlGenerator, IDictionary<string, object> parameters)
        {
            string coluna = sqlGenerator.GetColumnName(DapperExtensions.GetMap(typeof(T)), PropertyName);

            if (Value == null)
                return string.Format("({0} IS {1}NULL)", coluna, Not ? "NOT " : string.Empty);

            string parametro = sqlGenerator.Dialect.ParameterPrefix + PropertyName + "_" + parameters.Count;
            parameters.Add(parametro, Value);

            return string.Format("({0} {1} {2})", coluna, ObterOperador(), parametro);
        }

        private string ObterOperador()
        {
            switch (Operator)
            {
                case Operator.Gt: return Not ? "<=" : ">";
                case Operator.Ge: return Not ? "<" : ">=";
                case Operator.Lt: return Not ? ">=" : "<";
                case Operator.Le: return Not ? ">" : "<=";
                case Operator.Like: return Not ? "NOT LIKE" : "LIKE";
                default: return Not ? "<>" : "=";
            }
        }
    }

    public class PredicateGroup : IPredicate
    {
        public GroupOperator Operator { get; set; }
        public IList<IPredicate> Predicates { get; set; }

        public string GetSql(SqlGenerator sqlGenerator, IDictionary<string, object> parameters)
        {
            var partes = Predicates.Select(p => p.GetSql(sqlGenerator, parameters)).ToList();

            // An empty group matches every row, as 1=1 (And) or 1=0 (Or) would.
            if (partes.Count == 0)
                return Operator == GroupOperator.And ? "(1=1)" : "(1=0)";

            return "(" + string.Join(Operator == GroupOperator.And ? " AND " : " OR ", partes) + ")";
        }
    }

    public static class Predicates
    {
        public static FieldPredicate<T> Field<T>(Expression<Func<T, object>> expression, Operator op, object value, bool not = false) where T : class
        {
            return new FieldPredicate<T>
            {
                PropertyName = ClassMapper<T>.ObterPropriedade(expression).Name,
                Operator = op,
                Value = value,
                Not = not
            };
        }
    }
}
