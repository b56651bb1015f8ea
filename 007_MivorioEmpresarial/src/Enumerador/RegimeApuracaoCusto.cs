/*
 * Nenhum at 0 is the default, and CompetenciaCaixa takes 3.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum RegimeApuracaoCusto
    {
        Nenhum = 0,
        Competencia = 1,
        Caixa = 2,
        CompetenciaCaixa = 3
    }
}
