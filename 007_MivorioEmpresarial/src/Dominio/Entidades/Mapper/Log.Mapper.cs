/*
 * Maps Log through EntidadeBaseMapper, adding nothing.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class LogMapper : EntidadeBaseMapper<Log>
    {
        #region CONSTRUTOR
        public LogMapper() { }
        #endregion
    }
}
