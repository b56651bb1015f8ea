/*
 * A sealed, parameterless subclass of RepositorioBaseEmpresarial that adds no members of its own.
 */
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio
{
    public sealed class RepositorioEmpresarial : RepositorioBaseEmpresarial
    {
        public RepositorioEmpresarial()
        {

        }
    }
}
