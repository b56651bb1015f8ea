/*
 * Maps ItemCupom through EntidadeBaseMapper, adding nothing in its empty constructor.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.DesdobramentoCustoAutomatico.Mapper
{
    public sealed class ItemCupomMapper : EntidadeBaseMapper<ItemCupom>
    {
        #region CONSTRUTOR
        public ItemCupomMapper() { }
        #endregion
    }
}
