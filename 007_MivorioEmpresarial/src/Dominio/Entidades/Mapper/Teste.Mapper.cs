/*
 * Registers Teste with EntidadeBaseMapper via an empty constructor.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class TesteMapper : EntidadeBaseMapper<Teste>
    {
        #region CONSTRUTOR
        public TesteMapper() { }
        #endregion
    }
}
