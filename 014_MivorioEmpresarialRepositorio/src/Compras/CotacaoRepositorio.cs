/*
 * Exposes Cotacao lookup by integer code, delegating to ObterEntidade from RepositorioBasico,
 * which receives the injected IRepositorioBase.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Compras;

namespace Mivorio.Empresarial.Repositorio.Compras
{
    public class CotacaoRepositorio : RepositorioBasico
    {
        public CotacaoRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        public Cotacao ObterCotacao(int codigo)
        {
            return ObterEntidade<Cotacao>(codigo);
        }
    }
}
