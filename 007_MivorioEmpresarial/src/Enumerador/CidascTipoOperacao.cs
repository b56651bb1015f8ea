/*
 * Six operations numbered 0 to 5, each with a two-letter Display code (AC, CO, DE, TR, VE, US) and
 * an uppercase Description label. Code that reads these attributes gets the short code or the
 * label, not the member name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Enumerador
{
    public enum CidascTipoOperacao
    {
        [Description("ACERTO")]
        [Display(Name = "AC")]
        Acerto = 0,

        [Description("COMPRA")]
        [Display(Name = "CO")]
        Compra = 1,

        [Description("DEVOLUÇÃO")]
        [Display(Name = "DE")]
        Devolucao = 2,

        [Description("TRANFERÊNCIA")]
        [Display(Name = "TR")]
        Transferencia = 3,
        
        [Description("VENDA")]
        [Display(Name = "VE")]
        Venda = 4,

        [Description("USO")]
        [Display(Name = "US")]
        Uso = 5
    }
}
