/*
 * Decides whether a column member is valid by combining a primary-key check with a test for
 * generic List members, read through runtime-bound dynamic member descriptors.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Mivorio.Mapper
{
    public partial class GeradorSQL
    {
        private bool VerificarColunaValida(dynamic coluna)
        {
            return !VerificarColunaChavePrimaria(coluna) ?? VerificarCampoLista(coluna);
        }
        
        private bool VerificarCampoLista(dynamic coluna)
        {
            const string CAMPO = "Field";
            // Because && binds tighter than ||, this is true for a property whose PropertyType is
            // named List`1 or a field whose FieldType is; the `1 arity suffix lets any element
            // type match.
            return coluna.MemberType.ToString() == "Property" &&
                   coluna.PropertyType.Name == "List`1" ||
                   coluna.MemberType.ToString() == CAMPO &&
                   coluna.FieldType.Name == "List`1";
        }
    }
}
