/*
 * Fetches a Safra by its integer code through the injected IRepositorioBase, handing the code
 * straight to its generic BuscarPorQueryGerador lookup; no query is built here.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais;

namespace Mivorio.Empresarial.Repositorio.Cereais
{
    public class LancamentoCerealRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public LancamentoCerealRepositorio(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public Safra ObterSafra(int codigoSafra)
        {
            return _respositorioBase.BuscarPorQueryGerador<Safra>(codigoSafra);
        }
    }
}
