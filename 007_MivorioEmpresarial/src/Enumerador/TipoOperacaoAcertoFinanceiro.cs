/*
 * Receber is 0 and therefore the default; Pagar is 1.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoOperacaoAcertoFinanceiro
    {
        Receber = 0,
        Pagar = 1
    }
}
