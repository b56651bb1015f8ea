/*
 * Bundles a Usuario with a ConexaoConfiguracao and a ConfiguracaoImpressora so they can be passed
 * around together, and it maps to no table.
 */
using Mivorio.Empresarial.Entities.Usuarios;

namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class DadosLogin
    {
        public Usuario Usuario { get; set; }

        public ConexaoConfiguracao ConexaoConfiguracao { get; set; }

        public ConfiguracaoImpressora ConfiguracaoImpressora { get; set; }
    }
}
