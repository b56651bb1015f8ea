/*
 * Declares a public class in the materials repository namespace; it has no members yet.
 */
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Materiais
{
    public class SubgrupoRepositorio
    {
    }
}
