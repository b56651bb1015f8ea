/*
 * Branch cost calculation modes, from Nenhum at 0 to CompetenciaCaixa at 3.
 */
namespace Mivorio.Empresarial.Negocios.Empresas.Enums;

public enum ApuracaoCustoFilialEnum
{
    Nenhum = 0,
    Competencia = 1,
    Caixa = 2,
    CompetenciaCaixa = 3
}
