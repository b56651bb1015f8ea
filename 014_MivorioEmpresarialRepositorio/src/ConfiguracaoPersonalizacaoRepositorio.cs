/*
 * Reads the customisation settings record and falls back to defaults when the table is empty.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class ConfiguracaoPersonalizacaoRepositorio : AbstractRepositorio<ConfiguracoesPersonalizacao>, IConfiguracaoPersonalizacaoRepositorio
    {
        public ConfiguracaoPersonalizacaoRepositorio(BancoContexto contexto) : base(contexto)
        {

        }

        public ConfiguracoesPersonalizacao Obter()
        {
            // Only the first row is read. With no rows, a new unsaved instance is returned, so
            // callers never get null.
            return Tabela.FirstOrDefault() ?? new ConfiguracoesPersonalizacao();
        }
    }
}
