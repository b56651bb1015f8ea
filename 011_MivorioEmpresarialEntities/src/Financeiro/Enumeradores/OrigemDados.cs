/*
 * Two codes, 14 and 15; a default of 0 matches neither member.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum OrigemDados
    {
        NotaFiscal = 14,
        OutrasNotas = 15
    }
}
