/*
 * Passes a CME lookup by code straight to CmeRepositorio, which is built either with its default
 * constructor or around a supplied IRepositorioBase.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class CmeNegocios
    {
        private CmeRepositorio _cmeRepositorio;

        public CmeNegocios()
        {
            _cmeRepositorio = new CmeRepositorio();
        }
        
        public CmeNegocios(IRepositorioBase repositorioBase)
        {
            _cmeRepositorio = new CmeRepositorio(repositorioBase);
        }

        public Cme ObterCme(int codigoCme)
        {
            return _cmeRepositorio.ObterCme(codigoCme);
        }
    }
}
