/*
 * Declares HistoricoContabil's mapper on EntidadeBaseMapper, with no custom rules.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class HistoricoContabilMapper : EntidadeBaseMapper<HistoricoContabil>
    {
        #region CONSTRUTOR
        public HistoricoContabilMapper() { }
        #endregion
    }
}
