/*
 * Operation types numbered from 0; each member's Description attribute holds the text shown for
 * it.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.CIOT
{
    public enum ETipoOperacao
    {
        [Description("Operação Carga Lotação")]
        OperacaoCargaLotacao = 0,

        [Description("Operação Carga Fracionada")]
        OperacaoCargaFracionada = 1,

        [Description("Operação TAC-Agregado")]
        OperacaoTACAgregado = 2
    }
}
