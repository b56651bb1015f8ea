/*
 * Attribute holding a name, a format, a width and an order for a property, with Order defaulting
 * to 1.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Atributos
{
    public class SearchColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public string Format { get; set; }
        public int Width { get; set; }
        public int Order { get; set; } = 1;
    }
}
