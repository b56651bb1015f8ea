/*
 * Attribute for fields and properties with two flags, Ignorar and IgnorarInsercao, both false
 * unless set.
 */
using System;

namespace Mivorio.Mapper.Anotacoes.Base
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class Campo : Attribute
    {
        public bool Ignorar { get; set; }
        public bool IgnorarInsercao { get; set; }
    }
}
