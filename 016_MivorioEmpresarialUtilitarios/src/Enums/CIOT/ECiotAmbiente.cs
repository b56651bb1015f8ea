/*
 * Production or test environment; each Description attribute holds the Portuguese display text.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.CIOT
{
    public enum ECiotAmbiente
    {
        [Description("Produção")]
        Producao = 0,

        [Description("Testes/Homologação")]
        Homologacao = 1
    }
}
