/*
 * Runs SQL text through an ADODB Connection and maps recordset rows onto objects by reflection.
 * Reads go through BuscarPorQuery for one row or one scalar value, or BuscarTodosPorQuery for a
 * lazy sequence of rows. Both end in MapearEntidade, which matches column names to public fields
 * and properties and converts each value with TratarValorBanco and then TratarValorConversao. The
 * Gerador overloads build their SQL with GeradorSql and then take the same read paths. Writes call
 * Connection.Execute directly, and Inserir reads @@IDENTITY straight afterwards on the same
 * connection.
 */
using System.Data;
using System.Linq;

namespace Mivorio.Empresaria.DBO.Repositorios
{
    using ADODB;
    using Empresarial.DBO;
    using System;
    using System.Collections.Generic;
    using Mivorio.Mapper;
    using System.Reflection;

    public class RepositorioBaseAdodb : IRepositorioBase
    {
        private readonly Connection _conexaoBanco;

        /// <summary>
        /// Stores the caller's connection. Nothing here opens or closes it, so it has to be open
        /// before any call.
        /// </summary>
        public RepositorioBaseAdodb(ref Connection conexaoBanco)
        {
            _conexaoBanco = conexaoBanco;
        }

        public T BuscarPorQuery<T>(string query)
        {
            var rs = new Recordset();
            rs.Open(query, _conexaoBanco, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockReadOnly);
            try
            {
                // With no rows counted, the method returns default(T), for example 0 for int or
                // null for a class.
                if (rs.RecordCount > 0)
                { 
                    // Primitive types and decimal take the first column of the current row. For
                    // example, "Select @@IDENTITY As CD_IDENTY" becomes an int through the dynamic
                    // cast.
                    if (typeof(T).IsPrimitive || typeof(T) == typeof(decimal))
                    {
                        var valor = rs.Fields.Cast<Field>().First().Value;
                        return (T) (dynamic) valor;
                    }    
                    return MapearEntidade<T>(rs);
                }
                return default(T);
            }
            finally
            {
                // Closes the recordset even when mapping or the cast throws.
                rs.Close();
            }
        }

        /// <summary>
        /// Decides which columns get copied. Empty strings, negative double, decimal, short or int
        /// values, and DBNull are skipped, so the target member keeps its default. For example, a
        /// column holding -1 leaves an int property at 0. Bools and dates always pass.
        /// </summary>
        private bool VerificarValorValido(dynamic valor)
        {
            if (valor is bool || valor is DateTime)
                return true;
            if (valor is string)
                return valor != "";
            if (valor is double || valor is decimal || valor is short || valor is int)
                return valor >= 0;

            return valor != DBNull.Value;
        }

        public T MapearEntidade<T>(Recordset tabela)
        {
            var primeiraEntidade = Activator.CreateInstance(typeof(T));
            // Maps only the recordset's current row. MapearLista moves the cursor between calls.
            foreach (var campo in tabela.Fields.Cast<Field>().Where(x => VerificarValorValido(x.Value)))
            {
                // Looks for a public field and then a public property whose name equals the column
                // name exactly. Columns with no match are ignored.
                var propriedade =
                    (primeiraEntidade.GetType().GetFields() as IEnumerable<dynamic>)?.Concat(
                        primeiraEntidade.GetType().GetProperties() as IEnumerable<dynamic>)
                        ?.FirstOrDefault(x => x.Name == campo.Name);
                if(propriedade != null)
                {
                    var valorBanco = TratarValorBanco(campo.Value);
                    if (propriedade is FieldInfo)
                        propriedade.SetValue(primeiraEntidade,
                            TratarValorConversao(propriedade.FieldType.Name, valorBanco));
                    else if (propriedade is PropertyInfo)
                    {
                        var propertie = propriedade as PropertyInfo;
                        if (propertie != null)
                            if (propertie.CanWrite)
                                propertie.SetValue(primeiraEntidade, TratarValorConversao(propertie.PropertyType.Name,valorBanco), null);
                    }
                }
            }
            return (T)(dynamic)primeiraEntidade;
        }

        /// <summary>
        /// Switches on the member's CLR type name. Any other name, such as Int64 or Nullable`1,
        /// gets the value unchanged, and SetValue must accept it as it is.
        /// </summary>
        public object TratarValorConversao(object tipoConversao, dynamic valor)
        {
            switch (tipoConversao)
            {
                case "Int32":
                    return Convert.ToInt32(valor);
                case "Boolean":
                    return Convert.ToBoolean(valor);
                case "DateTime":
                    return Convert.ToDateTime(valor);
                case "String":
                    return Convert.ToString(valor);
                case "Double":
                    return Convert.ToDouble(valor);
                case "Decimal":
                    return Convert.ToDecimal(valor);
            }
            return valor;
        }

        private object TratarValorBanco(dynamic valor)
        {
            if (valor is double)
                return (decimal)valor;
            return valor;
        }

        public T BuscarPorQueryGerador<T>(int codigo)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecao<T>(codigo));
        }

        public T BuscarPorQueryGerador<T>(string filtro)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecaoControles<T>(filtro));
        }

        public IEnumerable<T> BuscarTodosPorQuery<T>(string query)
        {
            var rs = new Recordset();
            // This recordset is not closed here. It stays open while the returned sequence is
            // enumerated.
            rs.Open(query, _conexaoBanco, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockPessimistic);
            return MapearLista<T>(rs);
        }

        public IEnumerable<T> MapearLista<T>(Recordset tabela)
        {
            // Deferred iterator: nothing is read until enumeration starts, and Close runs only
            // after the loop reaches EOF.
            while (!tabela.EOF)
            {
                yield return MapearEntidade<T>(tabela);
                tabela.MoveNext();
            }
            tabela.Close();
        }

        public IEnumerable<T> BuscarTodosPorQueryGerador<T>(string filtro)
        {
            return BuscarTodosPorQuery<T>(new GeradorSql().GerarSqlSelecaoControles<T>(filtro));
        }

        public void ExcluirGerador<T>(T entidade, string filtro = "")
        {
            Query(new GeradorSql().GerarSqlExclusao(entidade, filtro));
        }

        public int Executar(string comandoSQL)
        {
            _conexaoBanco.Execute(comandoSQL, out object registroAfetados, -1);
            // Returns 1 whatever the affected-row count is. ExecutarComando reports the real
            // count.
            return 1;
        }

        public int ExecutarComando(string comandoSQL)
        {
            _conexaoBanco.Execute(comandoSQL, out object registroAfetados, -1);
            // The affected-row count comes back from ADO as an object. It gives 0 when that value
            // is null or does not parse as an int.
            if (registroAfetados != null && int.TryParse(registroAfetados.ToString(), out int valReg))
                return valReg;
            return 0;
        }

        public int Inserir(string query)
        {
            _conexaoBanco.Execute(query, out object registroAfetados, -1);
            // Returns the last identity value generated on this connection, read as a scalar
            // through BuscarPorQuery<int>.
            return BuscarPorQuery<int>("Select @@IDENTITY As CD_IDENTY");
        }

        public int InserirGerador<T>(T entidade) where T : class
        {
            return Inserir(new GeradorSql().GerarSqlInsercaoControles(entidade));
        }

        public void Query(string query)
        {
            _conexaoBanco.Execute(query, out object registroAfetados, -1);
        }

        public T BuscarPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin = null)
        {
            return BuscarPorQuery<T>(new GeradorSql().GerarSqlSelecaoControlesComJoin<T>(filtro, join, camposJoin));
        }

        public IEnumerable<T> BuscarTodosPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin = null)
        {
            return BuscarTodosPorQuery<T>(new GeradorSql().GerarSqlSelecaoControlesComJoin<T>(filtro, join, camposJoin));
        }
    }
}
