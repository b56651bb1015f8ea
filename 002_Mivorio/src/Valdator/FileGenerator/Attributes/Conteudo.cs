/*
 * Attribute for fields or properties that carries an index, which defaults to -1, and a marker
 * string.
 */
using System;

namespace Valdator.FileGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class Conteudo : Attribute
    {
        public int Indice { get; set; } = -1;
        public string Marcador { get; set; }
    }
}
