/*
 * Converts an entity's enum-typed field or property value to its integer as text for SQL, picking
 * the field or property path at runtime; other member types yield null.
 */
using System;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Data.Linq;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        private string TratarValorEspeciais(dynamic valor, dynamic entidade)
        {
            // Anything that is not a FieldInfo is handled as a property.
            return valor is FieldInfo ? TratarValorEspeciaisField(valor, entidade) : TratarValorEspeciaisProperty(valor, entidade);
        }

        private string TratarValorEspeciaisField(dynamic valor, dynamic entidade)
        {
            if (valor.FieldType.BaseType.Name == "Enum")
            {
                return string.Format("{0}", (int) valor.GetValue(entidade));
            }
            return null;
        }

        private string TratarValorEspeciaisProperty(dynamic valor, dynamic entidade)
        {
            // A nullable enum's base type is ValueType, so it returns null.
            if (valor.PropertyType.BaseType.Name == "Enum")
            {
                return string.Format("{0}", (int) valor.GetValue(entidade));
            }
            return null;
        }
    }
}
