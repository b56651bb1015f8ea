using System.Data.Linq;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro.Mapper
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.TabelaContabil">tabelaContabil</see>.
    /// </summary>
    public sealed class TabelaContabilDuplicarMapper : EntidadeBaseMapper<TabelaContabilDuplicar>
    {
        /// <summary>
        /// Adds nothing to the base mapper; the column setup comes from EntidadeBaseMapper.
        /// </summary>
        public TabelaContabilDuplicarMapper() :base()
        {
        }
    }
}
