/*
 * Declares NpsRepositorio, which passes its repository dependency to RepositorioBasico and adds no
 * queries of its own.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio.Nps
{
    public class NpsRepositorio : RepositorioBasico
    {
        public NpsRepositorio(IRepositorioBase repositorio) : base(repositorio) { }
    }
}
