/*
 * Members keep implicit values 0 to 4, while each ValorEnumerado attribute holds a separate code
 * (0, 1, 5, 6, 7). For example, casting Cigarro gives 2, but its attribute carries 5.
 */
using Mivorio.Empresarial.Utilitarios;
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Materiais.Enumeradores
{
    public enum OrigemMercadoriaLojaFranca
    {
        [Description("Não Informado")]
        [ValorEnumerado(0)]
        NaoInformado,

        [Description("Bebida Alcóolica")]
        [ValorEnumerado(1)]
        BebidaAlcoolica,

        [Description("Cigarro")]
        [ValorEnumerado(5)]
        Cigarro,

        [Description("Charuto Ou Cigarrilha")]
        [ValorEnumerado(6)]
        CharutoCigarrilha,

        [Description("Fumo")]
        [ValorEnumerado(7)]
        Fumo

    }
}
