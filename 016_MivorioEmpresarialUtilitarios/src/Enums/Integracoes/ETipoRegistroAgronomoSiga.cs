/*
 * Agronomist registry kind for SIGA, with Descriptions equal to the names. Nenhum is zero with
 * empty text.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Integracoes
{
    public enum ETipoRegistroAgronomoSiga
    {
        [Description("")]
        Nenhum = 0,
        [Description("CREA")]
        CREA = 1,
        [Description("CFTA")]
        CFTA = 2
    }
}
