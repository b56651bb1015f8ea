using System.Data.Linq;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Contabilizacao.Mapper
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.LancamentoContabil.LancamentoContabil">lancamentoContabil</see>.
    /// </summary>
    public sealed class LancamentoContabilMapper : EntidadeBaseMapper<LancamentoContabil>
    {
        /// <summary>
        /// Adds nothing to the base mapper; the column setup comes from EntidadeBaseMapper.
        /// </summary>
        public LancamentoContabilMapper() :base()
        {
        }
    }
}
