/*
 * Reads the system default configuration through the BancoContextoBase supplied at construction,
 * selecting the rows unchanged and returning only the first.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Repositorio.Padroes
{
    public class BuscarConfiguracaoPadraoSistemaServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarConfiguracaoPadraoSistemaServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public ConfiguracoesPadraoSistema BuscarConfiguracaoPadraoSistema()
        {
            var configuracoes = from configuracao in _contexto.ConfiguracoesPadroesSistema
                                select configuracao;

            // No ordering is applied, so with several rows the database decides which comes first;
            // with no rows the result is the type's default.
            return configuracoes.FirstOrDefault();
        }
    }
}
