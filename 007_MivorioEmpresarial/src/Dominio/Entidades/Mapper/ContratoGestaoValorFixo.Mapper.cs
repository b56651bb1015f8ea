/*
 * Declares ContratoGestaoValorFixo's mapper on EntidadeBaseMapper, with no custom rules.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ContratoGestaoValorFixoMapper : EntidadeBaseMapper<ContratoGestaoValorFixo>
    {
        #region CONSTRUTOR
        public ContratoGestaoValorFixoMapper() { }
        #endregion
    }
}
