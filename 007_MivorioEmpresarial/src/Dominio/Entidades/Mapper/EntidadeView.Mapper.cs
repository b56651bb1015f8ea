/*
 * Maps EntidadeView via EntidadeBaseMapper, no extras.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class EntidadeViewMapper : EntidadeBaseMapper<EntidadeView>
    {
        #region CONSTRUTOR
        public EntidadeViewMapper() { }
        #endregion
    }
}
