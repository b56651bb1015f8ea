/*
 * Builds its own CotacaoRepositorio from the given IRepositorioBase and passes quotation lookups
 * by integer code straight to it, adding no checks or mapping of its own.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Compras;
using Mivorio.Empresarial.Repositorio.Compras;

namespace Mivorio.Empresarial.Negocios.Compras
{
    public class CotacaoServico
    {
        #region Objetos de apoio

        private readonly CotacaoRepositorio _cotacaoRepositorio;
        #endregion

        public CotacaoServico(IRepositorioBase repositorioBase)
        {
            _cotacaoRepositorio = new CotacaoRepositorio(repositorioBase);
        }

    
        public Cotacao ObterCotacao(int codigo)
        {
          return  _cotacaoRepositorio.ObterCotacao(codigo);
        }
    }
}
