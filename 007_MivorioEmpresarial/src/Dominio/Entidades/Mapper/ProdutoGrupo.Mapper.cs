/*
 * Registers MaterialGrupo with EntidadeBaseMapper, adding no rules.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class MaterialGrupoMapper : EntidadeBaseMapper<MaterialGrupo>
    {
        #region CONSTRUTOR
        public MaterialGrupoMapper() { }
        #endregion
    }
}
