/*
 * Registers DesdobramentoCusto with EntidadeBaseMapper; the empty constructor adds no mapping of
 * its own.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.DesdobramentoCustoAutomatico.Mapper
{
    public sealed class DesdobramentoCustoMapper : EntidadeBaseMapper<DesdobramentoCusto>
    {
        #region CONSTRUTOR
        public DesdobramentoCustoMapper() { }
        #endregion
    }
}
