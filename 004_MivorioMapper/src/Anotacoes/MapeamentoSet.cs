/*
 * Attribute for fields and properties that forwards its mapping kind and target type unchanged to
 * Mapeamento.
 */
using Mivorio.Mapper.Anotacoes.Base;
using System;
using Mivorio.Mapper.Base;

namespace Mivorio.Mapper.Anotacoes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MapeamentoSet : Mapeamento
    {
        public MapeamentoSet(TipoMapeamento tipo, Type tipoDestino) : base(tipo, tipoDestino)
        {
        }
    }
}
