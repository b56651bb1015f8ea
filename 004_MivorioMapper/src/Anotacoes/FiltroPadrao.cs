/*
 * Attribute for fields and properties holding one flag, set by the constructor and still writable
 * through the public setter.
 */
using System;

namespace Mivorio.Mapper.Anotacoes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FiltroPadrao : Attribute
    {
        public bool CampoFiltroPadrao { get; set; }

        public FiltroPadrao(bool campoFiltroPadrao)
        {
            CampoFiltroPadrao = campoFiltroPadrao;
        }
    }
}
