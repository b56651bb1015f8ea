/*
 * Looks up the NFe configuration of one branch through the BancoContextoBase supplied at
 * construction.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Nfe.Configuracoes;

namespace Mivorio.Empresarial.Repositorio.Nfe.Configuracoes
{
    public class BuscarNfeConfiguracaoServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarNfeConfiguracaoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public NfeConfiguracao BuscarConfiguracoesNfe(int codigoFilial)
        {
            // Filters by branch code and takes the first match; when no row matches,
            // FirstOrDefault returns the type's default.
            return _contexto.NfeConfiguracoes.Where(configuracoes => configuracoes.CodigoFilial == codigoFilial).FirstOrDefault();
        }
    }
}
