/*
 * Fetches a single Ciot row by its Codigo from the Tabela provided by AbstractRepositorio.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;

namespace Mivorio.Empresarial.Repositorio.CIOT
{
    public class CiotRepositorio : AbstractRepositorio<Ciot>, ICiotRepositorio
    {
        public CiotRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public Ciot ObterPorId(long ciotId)
        {
            // Returns null when the Codigo is absent.
            return Tabela.FirstOrDefault(x => x.Codigo == ciotId);
        }
    }
}
