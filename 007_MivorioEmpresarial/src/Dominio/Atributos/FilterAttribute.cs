/*
 * Attribute carrying one settable Name string; the TimeSheet search classes put it on properties.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Atributos
{
    public class FilterAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
