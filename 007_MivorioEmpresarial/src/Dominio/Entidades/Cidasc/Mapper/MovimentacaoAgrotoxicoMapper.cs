/*
 * Declares the mapper for MovimentacaoAgrotoxico and adds nothing to EntidadeBaseMapper's
 * behavior.
 */
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc.Mapper
{
    public class MovimentacaoAgrotoxicoMapper : EntidadeBaseMapper<MovimentacaoAgrotoxico>
    {
    }
}
