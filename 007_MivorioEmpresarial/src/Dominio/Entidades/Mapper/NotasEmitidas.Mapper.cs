/*
 * Maps NotasEmitidas via EntidadeBaseMapper with an empty constructor.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class NotasEmitidasMapper : EntidadeBaseMapper<NotasEmitidas>
    {
        #region CONSTRUTOR
        public NotasEmitidasMapper() { }
        #endregion
    }
}
