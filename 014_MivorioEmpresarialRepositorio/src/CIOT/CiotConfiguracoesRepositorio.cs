/*
 * Looks up CiotConfiguracoes rows in the Tabela exposed by the AbstractRepositorio base, either by
 * Codigo or by CodigoFilial.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;

namespace Mivorio.Empresarial.Repositorio.CIOT
{
    public class CiotConfiguracoesRepositorio : AbstractRepositorio<CiotConfiguracoes>, ICiotConfiguracoesRepositorio
    {
        public CiotConfiguracoesRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public CiotConfiguracoes ObterPorId(long Id)
        {
            return Tabela.FirstOrDefault(x => x.Codigo == Id);
        }

        public CiotConfiguracoes ObterPorFilial(long codigoFilial)
        {
            // FirstOrDefault returns null when no row has this CodigoFilial. If several rows share
            // it, only the first one the query yields comes back, with no ordering applied.
            return Tabela.FirstOrDefault(x => x.CodigoFilial == codigoFilial);
        }
    }
}
