/*
 * Two fixed, non-consecutive codes, 5 and 7; a default of 0 matches neither member.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum OrigemCustoDesdobrado
    {
        NotaFiscal = 5,
        OutrasNotas = 7
    }
}
