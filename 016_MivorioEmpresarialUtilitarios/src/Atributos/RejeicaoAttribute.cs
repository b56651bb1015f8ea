/*
 * Marker attribute with no data; StatusNfeExtension.IsRejeicao looks for it on enum fields.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Atributos
{
    public class RejeicaoAttribute : Attribute
    {
        public RejeicaoAttribute()
        {
        }
    }
}
