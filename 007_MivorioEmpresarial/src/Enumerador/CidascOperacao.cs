/*
 * Two operations whose Display names are the codes E and S and whose Descriptions give uppercase
 * labels.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Enumerador
{
    public enum CidascOperacao
    {
        [Description("ENTRADA")]
        [Display(Name = "E")]
        Entrada = 0,

        [Description("SAÍDA")]
        [Display(Name = "S")]
        Saida = 1        
    }
}
