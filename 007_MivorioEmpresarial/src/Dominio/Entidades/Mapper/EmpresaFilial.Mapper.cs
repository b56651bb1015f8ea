/*
 * Maps EmpresaFilial through EntidadeBaseMapper but ignores nrCpfcnpj, so that property is left
 * out of generated SQL.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class EmpresaFilialMapper : EntidadeBaseMapper<EmpresaFilial>
    {
        #region CONSTRUTOR

        public EmpresaFilialMapper()
        {
            Map(x => x.nrCpfcnpj).Ignore();
        }

        #endregion
    }
}
