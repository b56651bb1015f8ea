/*
 * Maps MaterialSubGrupo through EntidadeBaseMapper with no extra rules.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class MaterialSubGrupoMapper : EntidadeBaseMapper<MaterialSubGrupo>
    {
        #region CONSTRUTOR
        public MaterialSubGrupoMapper() { }
        #endregion
    }
}
