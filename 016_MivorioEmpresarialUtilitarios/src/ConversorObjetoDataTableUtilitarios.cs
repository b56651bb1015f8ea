/*
 * Copies objects into a DataTable and DataRows back into objects using reflection.
 * ConstruirDataTable first builds columns for only the property names in the filter list, then
 * fills one row per item from the same property descriptors, so columns and cells line up by name.
 * ParaObjeto goes the other way: it matches each column to a property by name or by its Display
 * name, then converts the cell with ChangeType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Data;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class ConversorObjetoDataTableUtilitarios
    {
        /// <summary>
        /// Columns come from tipoEntidade rather than T. Filter names that match no property add no
        /// column and are never read.
        /// </summary>
        public static DataTable ConstruirDataTable<T>(List<T> listaItens, System.Type tipoEntidade, List<string> filtros)
        {
            DataTable dt = CriarDataTable(tipoEntidade, filtros);

            var resultadoDaReflexao = System.ComponentModel.TypeDescriptor.GetProperties(tipoEntidade);
            foreach (var item in listaItens)
            {
                DataRow row = dt.NewRow();
                foreach (System.ComponentModel.PropertyDescriptor reflexao in resultadoDaReflexao)
                {
                    if (filtros.Contains(reflexao.Name))
                    {
                        // A null property value is stored as DBNull.Value, the DataTable form of
                        // an empty cell.
                        row[reflexao.Name] = reflexao.GetValue(item) ?? DBNull.Value;
                    }
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        private static DataTable CriarDataTable(Type entType, List<string> filtros)
        {
            var dataTable = new DataTable(entType.Name);

            try
            {
                var resultadoDaReflexao = System.ComponentModel.TypeDescriptor.GetProperties(entType);

                foreach (System.ComponentModel.PropertyDescriptor reflexao in resultadoDaReflexao)
                {
                    if (filtros.Contains(reflexao.Name))
                    {
                        // A DataColumn cannot have a Nullable<> type, so an int? property becomes
                        // an int column whose empty cells hold DBNull.
                        if (reflexao.PropertyType.IsGenericType && reflexao.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            dataTable.Columns.Add(reflexao.Name, reflexao.PropertyType.GetGenericArguments()[0]);
                        }
                        else
                        {
                            dataTable.Columns.Add(reflexao.Name, reflexao.PropertyType);
                        }
                    }
                }
                return dataTable;
            }
            catch (Exception)
            {
                // On an exception, the table is returned with whichever columns were added before
                // it.
                return dataTable;
            }
        }

        public static PropertyInfo ObtemPropriedade(Type type, string attributeName)
        {
            // An exact property name wins. Otherwise the result is the first property whose
            // DisplayAttribute Name equals attributeName, or null if there is none.
            PropertyInfo retorno = type.GetProperty(attributeName);
            if (retorno != null)
                return retorno;
            else
                return type.GetProperties().Where(p => p.IsDefined(typeof(DisplayAttribute), false) && p.GetCustomAttributes(typeof(DisplayAttribute), false).Cast<DisplayAttribute>().Single().Name == attributeName)
                    .FirstOrDefault();
        }

        public static T ParaObjeto<T>(this DataRow linha) where T : new()
        {
            // Cria um novo objeto do T genérico
            T objeto = new T();
            foreach (DataColumn coluna in linha.Table.Columns)
            {
                PropertyInfo propriedade = ObtemPropriedade(typeof(T), coluna.ColumnName);
                // Columns with no matching property, DBNull cells and cells whose text is "NULL"
                // leave the property at its default value.
                if (propriedade != null && linha[coluna] != DBNull.Value && linha[coluna].ToString() != "NULL")
                    propriedade.SetValue(objeto, ChangeType(linha[coluna], propriedade.PropertyType), null);
            }
            return objeto;
        }
        public static object ChangeType(object valor, Type tipo)
        {
            // For an int? target, a non-null value is converted to int, which boxes the same way
            // as int? and so can be assigned to it.
            if (tipo.IsGenericType && tipo.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (valor == null)
                {
                    return null;
                }
                return Convert.ChangeType(valor, Nullable.GetUnderlyingType(tipo));
            }
            return Convert.ChangeType(valor, tipo);
        }
    }
}
