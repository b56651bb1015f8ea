/*
 * Siproquim unit and its file letter: L for litre, K for kilo, and a blank when not informed.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos
{
    public enum UnidadeMedida
    {
        [Description(" ")]
        NaoInformado = 0,
        [Description("L")]
        Litro = 1,
        [Description("K")]
        Kilo = 2
    }
}
