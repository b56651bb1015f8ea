/*
 * Maps OrdemServicoConfiguracoes through EntidadeBaseMapper, adding no custom mapping.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class OrdemServicoConfiguracoesMapper : EntidadeBaseMapper<OrdemServicoConfiguracoes>
    {
        #region CONSTRUTOR
        public OrdemServicoConfiguracoesMapper() { }
        #endregion
    }
}
