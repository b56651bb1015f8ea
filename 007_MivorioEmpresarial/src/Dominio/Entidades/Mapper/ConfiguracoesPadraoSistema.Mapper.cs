/*
 * Registers ConfiguracoesPadraoSistema with EntidadeBaseMapper via an empty constructor.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ConfiguracoesPadraoSistemaMapper : EntidadeBaseMapper<ConfiguracoesPadraoSistema>
    {
        #region CONSTRUTOR
        public ConfiguracoesPadraoSistemaMapper() { }
        #endregion
    }
}
