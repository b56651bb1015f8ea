/*
 * Road modal type. Values zero and one match the digit that starts each Description.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.MDFe
{
    public enum ETipoModalRodoviario
    {
        [Description("0 - Fracionado")]
        Fracionado = 0,
        [Description("1 - Lotação")]
        Lotacao = 1
    }
}
