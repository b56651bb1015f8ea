/*
 * Maps TipoDocumentos via EntidadeBaseMapper, adding no custom mapping.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class TipoDocumentosMapper : EntidadeBaseMapper<TipoDocumentos>
    {
        #region CONSTRUTOR
        public TipoDocumentosMapper() { }
        #endregion
    }
}
