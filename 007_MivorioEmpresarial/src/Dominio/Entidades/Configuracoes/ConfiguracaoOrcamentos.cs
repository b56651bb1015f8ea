using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.Configuracoes
{
    /// <summary>
    /// Classe de Configuração de orçamentos
    /// </summary>
    public class ConfiguracaoOrcamentos
    {
        /// <summary>
        /// Holds no settings; kept only so it can be created.
        /// </summary>
        public ConfiguracaoOrcamentos()
        {

        }
    }
}
