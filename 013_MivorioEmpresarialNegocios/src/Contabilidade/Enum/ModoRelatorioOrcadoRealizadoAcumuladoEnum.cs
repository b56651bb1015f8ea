/*
 * Three report accumulation modes, numbered 1 to 3 with no zero member.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade.Enum;

public enum ModoRelatorioOrcadoRealizadoAcumuladoEnum
{
    AteMes = 1,

    Mes = 2,

    AteMesAnterior = 3
}
