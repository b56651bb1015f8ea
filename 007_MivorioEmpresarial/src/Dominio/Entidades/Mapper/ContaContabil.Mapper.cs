/*
 * Maps ContaContabil through EntidadeBaseMapper with no extra rules.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ContaContabilMapper : EntidadeBaseMapper<ContaContabil>
    {
        #region CONSTRUTOR
        public ContaContabilMapper() { }
        #endregion
    }
}
