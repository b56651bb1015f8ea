/*
 * MDFe emission form. The leading digit in each Description equals the numeric value.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.MDFe
{
    public enum EFormaEmissaoMDFe
    {
        [Description("1 - Normal")]
        Normal = 1,
        [Description("2 - Contingência")]
        Contigencia = 2
    }
}
