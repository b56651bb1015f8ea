/*
 * Attribute for fields and properties that adds nothing of its own. It only forwards to Conversao
 * either a plain conversion kind, or a restricted kind with a restriction type and restriction
 * text.
 */
using System;
using Mivorio.Mapper.Base;
namespace Mivorio.Mapper.Anotacoes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ConversaoGet : Conversao
    {
        public ConversaoGet(TipoConversao tipoConversao) : base(tipoConversao)
        {
        }

        public ConversaoGet(TipoConversaoRestricao tipoConversao, TipoRestricao tipoRestricao, string restricao) : base(tipoConversao, tipoRestricao, restricao)
        {
        }
    }
}
