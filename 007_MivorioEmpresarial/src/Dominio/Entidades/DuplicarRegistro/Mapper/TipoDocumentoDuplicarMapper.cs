using System.Data.Linq;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro.Mapper
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.TipoDocumento">tipoDocumento</see>.
    /// </summary>
    public sealed class TipoDocumentoDuplicarMapper : EntidadeBaseMapper<TipoDocumentoDuplicar>
    {
        /// <summary>
        /// Adds nothing to the base mapper; the column setup comes from EntidadeBaseMapper.
        /// </summary>
        public TipoDocumentoDuplicarMapper() :base()
        {
        }
    }
}
