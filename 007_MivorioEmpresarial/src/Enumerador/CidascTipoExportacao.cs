/*
 * Receituario and Cancelamento alias Enviar and Cancelar. They share the values 0 and 1 but not
 * the attributes, so a stored value cannot tell the names apart.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Enumerador
{
    public enum CidascTipoExportacao
    {
        [Description("Enviar")]
        [Display(Name = "Enviar")]
        Enviar = 0,

        [Description("Cancelar")]
        [Display(Name = "Cancelar")]
        Cancelar = 1,
        Receituario = Enviar,
        Cancelamento = Cancelar
    }
}
