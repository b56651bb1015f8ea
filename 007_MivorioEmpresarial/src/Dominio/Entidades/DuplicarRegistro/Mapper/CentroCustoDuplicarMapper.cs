using System.Data.Linq;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro.Mapper
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.CentroCusto">centroCusto</see>.
    /// </summary>
    public sealed class CentroCustoDuplicarMapper : EntidadeBaseMapper<CentroCustoDuplicar>
    {
        /// <summary>
        /// Adds nothing to the base mapper; the column setup comes from EntidadeBaseMapper.
        /// </summary>
        public CentroCustoDuplicarMapper() :base()
        {
        }
    }
}
