/*
 * Classifies reflected members for SQL generation, picking out list-valued members and primary-key
 * columns.
 */
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        /// <summary>
        /// Compares type names only; any member other than a property or field gives false.
        /// </summary>
        private bool VerificarCampoLista(dynamic coluna)
           => (coluna.MemberType.ToString() == "Property" && coluna.PropertyType.Name == "List`1") || (coluna.MemberType.ToString() == "Field" && coluna.FieldType.Name == "List`1");

        /// <summary>
        /// A member without a Column attribute gives false through the null check.
        /// </summary>
        private bool VerificarColunaChavePrimaria(dynamic coluna)
            => System.Linq.Enumerable.FirstOrDefault(coluna.GetCustomAttributes(typeof(ColumnAttribute), true))?.IsPrimaryKey ?? false;
    }
}
