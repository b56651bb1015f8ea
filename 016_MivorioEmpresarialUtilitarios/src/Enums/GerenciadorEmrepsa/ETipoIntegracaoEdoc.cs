/*
 * Electronic-document integration mode: none at zero, or one of two ZEN versions. Each has a
 * display Description.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.GerenciadorEmrepsa
{
    public enum ETipoIntegracaoEdoc
    {
        [Description("Não faz integração")]
        NaoIntegra = 0,
        [Description("Integração com ZEN 1")]
        IntegraZen1 = 1,
        [Description("Integração com ZEN 2")]
        IntegraZen2 = 2
    }
}
