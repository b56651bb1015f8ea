/*
 * Reads LINQ to SQL mapping attributes by reflection for GeradorSQL: whether a member is marked as
 * primary key, which table name a type maps to, and how an enum member's value becomes SQL text.
 * TratarValorEspeciais sends fields and properties to separate handlers, which give the enum's
 * integer as text or null otherwise.
 */
using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace Mivorio.Mapper
{
    public partial class GeradorSQL
    {
        #region Verificar tipo da propriedade/campo

        private bool VerificarColunaChavePrimaria(dynamic coluna)
        {
            dynamic atributoColuna = Enumerable.FirstOrDefault(coluna.GetCustomAttributes(typeof(ColumnAttribute),
                true));

            // A member without a ColumnAttribute counts as not a primary key.
            dynamic isPrimaryKey = false;

            if (atributoColuna != null)
                isPrimaryKey = atributoColuna.IsPrimaryKey;

            return isPrimaryKey;
        }

        private bool VerificarColunaChaveEstrangeira(dynamic coluna)
        {
            // Reports false for every member.
            return false;
        }

        #endregion

        #region TableName

        private string TableName<T>()
        {
            object[] atributoTabela = typeof(T).GetCustomAttributes(
                typeof(TableAttribute), true);

            // Uses the first TableAttribute's Name; without one, the bare class name, e.g.
            // "Cliente".
            if (atributoTabela.Any())
                return ((TableAttribute)atributoTabela[0]).Name;

            return typeof(T).Name;
        }
        #endregion

        #region TratarValorEspeciais

        private string TratarValorEspeciais(dynamic valor, dynamic entidade)
        {
            if (valor is FieldInfo)
                return 
                    TratarValorEspeciaisField(valor, entidade);

            return 
                TratarValorEspeciaisProperty(valor, entidade);
        }

        private string TratarValorEspeciaisField(dynamic valor, dynamic entidade)
        {
            // Only types whose base type is named Enum qualify; an enum value of 2 yields "2",
            // anything else null.
            if (valor.FieldType.BaseType.Name == "Enum")
            {
                return string.Format("{0}", (int)valor.GetValue(entidade));
            }

            return null;
        }

        private string TratarValorEspeciaisProperty(dynamic valor, dynamic entidade)
        {
            if (valor.PropertyType.BaseType.Name == "Enum")
            {
                return string.Format("{0}", (int)valor.GetValue(entidade));
            }

            return null;
        }

        #endregion
    }
}
