/*
 * Movement direction for Siproquim; the Description holds the file letter, E or S.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    public enum FluxoMovimentacao
    {
        [Description("E")]
        Entrada = 1,
        [Description("S")]
        Saida = 2
    }
}
