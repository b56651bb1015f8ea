/*
 * Units of measure for NFCom items, with implicit values from zero to four. NaoInformado is zero,
 * the default, and has no Description attribute.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public enum EUnidadeMedidaNFCom
    {
        NaoInformado,
        [Description("Minuto")]
        Minuto,
        [Description("MB")]
        Megabyte,
        [Description("GB")]
        Gigabyte,
        [Description("UN")]
        Unidade
    }
}
