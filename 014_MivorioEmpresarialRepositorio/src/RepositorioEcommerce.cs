/*
 * Adds no members of its own; it exposes RepositorioBasico's generic helpers over the
 * IRepositorioBase it receives.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio
{
    public class RepositorioEcommerce : RepositorioBasico
    {
        public RepositorioEcommerce(IRepositorioBase _repositorioBase) : base(_repositorioBase)
        {
        }
    }
}
