/*
 * Attribute for fields and properties that passes its constructor arguments straight to Conversao.
 * These are a plain conversion kind, or a restricted kind with a restriction type and restriction
 * text.
 */
using System;
using Mivorio.Mapper.Base;
namespace Mivorio.Mapper.Anotacoes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ConversaoSet : Conversao
    {
        public ConversaoSet(TipoConversao tipoConversao) : base(tipoConversao)
        {
        }

        public ConversaoSet(TipoConversaoRestricao tipoConversao, TipoRestricao tipoRestricao, string restricao) : base(tipoConversao, tipoRestricao, restricao)
        {
        }
    }
}
