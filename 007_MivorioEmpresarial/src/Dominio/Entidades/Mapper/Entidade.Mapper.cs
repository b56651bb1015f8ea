/*
 * Registers Entidade with EntidadeBaseMapper, adding nothing.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class EntidadesMapper : EntidadeBaseMapper<Entidade>
    {
        #region CONSTRUTOR
        public EntidadesMapper() { }
        #endregion
    }
}
