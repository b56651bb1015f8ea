/*
 * Maps ContratoGestao via EntidadeBaseMapper, adding no mapping.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ContratoGestaoMapper : EntidadeBaseMapper<ContratoGestao>
    {
        #region CONSTRUTOR
        public ContratoGestaoMapper() { }
        #endregion
    }
}
