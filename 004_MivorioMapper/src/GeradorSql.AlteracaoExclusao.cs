/*
 * Builds SQL UPDATE and DELETE statements for an entity as plain text. Table names, SET lists and
 * default key filters come from RetornarNomeTabela, ProcessarAlteracao,
 * ProcessarAlteracaoIgnorandoValoresPadrao and RetornarFiltro. TratarValor and RetornarValorPadrao
 * turn CLR values into SQL literals and type defaults.
 */
using System;
using System.Text;
using Mivorio.Mapper.Enumeradores;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        #region "Métodos Privados"

        /// <summary>
        /// Picks the literal form by testing types in order. The `is` tests are false for null, so
        /// null reaches the "null" branch. Any other type throws NotImplementedException.
        /// </summary>
        private string TratarValor(object valor)
        {
            if (valor is int || valor is long)
                return string.Format("{0}", valor);
            if (valor is string)
                return string.Format("'{0}'", valor.ToString().Replace("'", string.Empty));
            if (valor is decimal)
                return string.Format("{0}", valor.ToString().Replace(",", "."));
            if (valor is DateTime)
                return _tipoBanco != default(TipoBanco) ? string.Format("'{0:yyyy-MM-dd}'", valor) : string.Format("'{0:s}'", valor);
            if (valor is bool)
                return string.Format("{0}", (bool)valor ? 1 : 0);
            if (valor is byte[])
                return string.Format("CAST(0x{0} AS VARBINARY(MAX))", BitConverter.ToString((byte[])valor).Replace("-", string.Empty));
            if (valor == null)
                return "null";
            if (valor is System.Enum)
                return string.Format("{0}", (int)(dynamic)Convert.ChangeType(valor, valor.GetType().UnderlyingSystemType));

            throw new NotImplementedException("Tipo de valor não suportado");
        }

        /// <summary>
        /// Returns the default for the runtime type of valor. An enum goes to the Type overload and
        /// yields its zero value, while other unlisted types give null.
        /// </summary>
        private object RetornarValorPadrao(object valor)
        {
            if (valor is int)
                return 0;
            if (valor is long)
                return 0L;
            if (valor is string)
                return null;
            if (valor is decimal)
                return decimal.Zero;
            if (valor is DateTime)
                return default(DateTime);
            if (valor is bool)
                return false;
            if (valor is byte[])
                return null;
            if (valor == null)
                return null;
            return valor.GetType().IsEnum
                ? RetornarValorPadrao(valor.GetType())
                : null;
        }

        public static object RetornarValorPadrao(Type type)
        {
            // For value types Activator.CreateInstance returns the zeroed instance, and reference
            // types get null.
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            return null;
        }

        #endregion

        #region "Métodos Públicos Públicos"

        public string GerarCamposControles<T>()
        {
            return ProcessarCamposSelecao<T>();
        }

        public string GerarSqlAlteracaoControlesIgnorandoPadrao<T>(T entidade, string filtro = "")
        {
            var sql = new StringBuilder();

            // A blank or whitespace filter is replaced by the entity's own filter.
            filtro = filtro.Trim() == string.Empty ? RetornarFiltro(entidade) : filtro;

            sql.AppendLine("UPDATE " + RetornarNomeTabela(entidade) + " SET");
            sql.AppendLine(ProcessarAlteracaoIgnorandoValoresPadrao(entidade));
            // If both filters are blank, the WHERE line stays empty and the UPDATE has no
            // condition.
            sql.AppendLine((filtro.Trim() == string.Empty) ? string.Empty : "where " + filtro);

            return sql.ToString();
        }
        /// <summary>
        /// This overload writes no WHERE clause at all.
        /// </summary>
        public string GerarSqlAlteracaoControles(dynamic entidade)
        {
            var sql = new StringBuilder();
            
            sql.AppendLine(string.Format("UPDATE {0} SET", RetornarNomeTabela(entidade)));
            sql.AppendLine(string.Format("{0}", ProcessarAlteracao(entidade)));
            
            return sql.ToString();
        }

        public string GerarSqlAlteracaoControles(dynamic entidade, string filtro)
        {
            var sql = new StringBuilder();

            sql.AppendLine(string.Format("UPDATE {0} SET", RetornarNomeTabela(entidade)));
            sql.AppendLine(string.Format("{0}", ProcessarAlteracao(entidade)));
            sql.AppendLine((filtro.Trim() == string.Empty) ? string.Format("where {0}", RetornarFiltro(entidade)) : "where " + filtro);

            return sql.ToString();
        }
        public string GerarSqlExclusao<T>(T entidade, string filtro = "")
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE FROM " + RetornarNomeTabela(entidade));
            // WHERE is always written. A null RetornarFiltro result leaves nothing after it.
            sql.AppendLine("WHERE " + ((filtro.Trim() == string.Empty) ? (RetornarFiltro(entidade) ?? string.Empty) : (filtro ?? string.Empty)));

            return sql.ToString();
        }

        #endregion

    }
}
