/*
 * Maps Material via EntidadeBaseMapper with an empty constructor.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class MaterialMapper : EntidadeBaseMapper<Material>
    {
        #region CONSTRUTOR
        public MaterialMapper() { }
        #endregion
    }
}
